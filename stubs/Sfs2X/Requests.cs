// Replacement of the Sfs2X client API: the requests the scripts send (login, extension, join, leave).
using Newtonsoft.Json.Linq;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
	public interface IRequest { }

	// What Send writes on the line; internal to this library.
	internal interface IWireRequest
	{
		JObject Message(SmartFox sfs);
	}

	public class LoginRequest : IRequest, IWireRequest
	{
		readonly string userName, password, zoneName;
		readonly ISFSObject parameters;

		public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters)
		{
			this.userName = userName;
			this.password = password;
			this.zoneName = zoneName;
			this.parameters = parameters;
		}


		JObject IWireRequest.Message(SmartFox sfs)
		{
			return new JObject { ["t"] = "login", ["user"] = userName, ["pass"] = password, ["zone"] = zoneName, ["p"] = Wire.EncodeObject(parameters) };
		}
	}

	public class ExtensionRequest : IRequest, IWireRequest
	{
		readonly string extCmd;
		readonly ISFSObject parameters;
		readonly Room room;

		public ExtensionRequest(string extCmd, ISFSObject parameters, Room room)
		{
			this.extCmd = extCmd;
			this.parameters = parameters;
			this.room = room;
		}

		public ExtensionRequest(string extCmd, ISFSObject parameters) : this(extCmd, parameters, null) { }

		JObject IWireRequest.Message(SmartFox sfs)
		{
			var m = new JObject { ["t"] = "ext", ["cmd"] = extCmd, ["p"] = Wire.EncodeObject(parameters) };
			if (room != null)
				m["room"] = room.Name;
			return m;
		}
	}

	public class JoinRoomRequest : IRequest, IWireRequest
	{
		readonly string name;

		public JoinRoomRequest(string name) { this.name = name; }

		JObject IWireRequest.Message(SmartFox sfs)
		{
			return new JObject { ["t"] = "join", ["room"] = name };
		}
	}

	public class LeaveRoomRequest : IRequest, IWireRequest
	{
		readonly Room room;

		public LeaveRoomRequest(Room room) { this.room = room; }
		public LeaveRoomRequest() : this(null) { }

		JObject IWireRequest.Message(SmartFox sfs)
		{
			// This stub clears LastJoinedRoom as soon as the request is built, even when not
			// connected, whereas Sfs2X updates it from the server's reply.
			Room left = room ?? sfs.LastJoinedRoom;
			sfs.Left(left);
			return new JObject { ["t"] = "leave", ["room"] = left?.Name };
		}
	}
}
