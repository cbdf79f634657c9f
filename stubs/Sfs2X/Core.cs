// Replacement of the Sfs2X client API: events (SFSEvent names, BaseEvent with its Params) and the listener delegate.
using System.Collections.Generic;

namespace Sfs2X.Core
{
	public delegate void EventListenerDelegate(BaseEvent evt);

	public class BaseEvent
	{
		public const string PARAM_CMD = "cmd";
		public const string PARAM_PARAMS = "params";

		public BaseEvent(string type, Dictionary<string, object> args = null)
		{
			Type = type;
			Params = args ?? new Dictionary<string, object>();
		}

		public string Type { get; private set; }
		public Dictionary<string, object> Params { get; set; }
	}

	public class SFSEvent : BaseEvent
	{
		public const string CONNECTION = "connection";
		public const string CONNECTION_LOST = "connectionLost";
		public const string CONNECTION_RESUME = "connectionResume";
		public const string CONNECTION_RETRY = "connectionRetry";
		public const string LOGIN = "login";
		public const string LOGIN_ERROR = "loginError";
		public const string ROOM_JOIN = "roomJoin";
		public const string ROOM_JOIN_ERROR = "roomJoinError";
		public const string EXTENSION_RESPONSE = "extensionResponse";

		public SFSEvent(string type, Dictionary<string, object> args = null) : base(type, args) { }
	}
}
