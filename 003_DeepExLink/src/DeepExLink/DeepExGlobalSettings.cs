/*
 * Plain holder of two integer settings, kept in DeepExRefTypeDatabase.GlobalSettings.
 */
namespace DeepExLink
{
	public class DeepExGlobalSettings
	{
		public int ProgramVersion = 1000;
		public int UnitSystem = 2;
	}
}
