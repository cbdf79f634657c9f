// Replacement of the Sfs2X client API: the Room entity (id and name as the server reports them).
namespace Sfs2X.Entities
{
	public class Room
	{
		public Room(int id, string name)
		{
			Id = id;
			Name = name;
		}

		public int Id { get; private set; }
		public string Name { get; private set; }

		public override string ToString() { return "[Room: " + Name + ", Id: " + Id + "]"; }
	}
}
