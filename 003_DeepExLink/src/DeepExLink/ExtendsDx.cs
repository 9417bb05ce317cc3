/*
 * Stores two corner vertices; GetSize returns ExtendsMax minus ExtendsMin.
 */
namespace DeepExLink
{
	public class ExtendsDx
	{
		public Vertex ExtendsMin = new Vertex(-20,-2,-30);
		public Vertex ExtendsMax = new Vertex(20, 10, 5);

		public Vertex GetSize()
		{
			return ExtendsMax-ExtendsMin;
		}


	}
}
