/*
 * Stores the project's shared reference records: beam, wale and hydraulic sections, wall templates
 * and sections, nodes, borings, surfaces and surface sections. Each kind lives in a public list,
 * which XmlSerializer writes and reads, and in a private dictionary keyed by Tag, which
 * serialization does not restore. The Add methods reject a tag already in the dictionary and
 * otherwise append to both collections. The Remove methods go through removeFromDb, and the ByTag
 * getters read the dictionary and return null for unknown tags. After the lists are filled from
 * outside, as when a project is loaded, RegenerateDictionaries must run before any tag lookup can
 * succeed.
 */
using System.Collections.Generic;

namespace DeepExLink
{
	public class DeepExRefTypeDatabase
	{
		public DeepExGlobalSettings GlobalSettings = new DeepExGlobalSettings();

		public List<BeamSectionDx> BeamSectionList = new List<BeamSectionDx>();
		public List<WaleSectionDx> WaleSectionList = new List<WaleSectionDx>();
		public List<HydraulicSectionDx> HydraulicSectionList = new List<HydraulicSectionDx>();
		public List<WallTemplateDx> WallTemplateList = new List<WallTemplateDx>();
		public List<WallSectionDx> WallSectionList = new List<WallSectionDx>();
		public List<NodeDx> NodesList = new List<NodeDx>();
		public List<BoringDx> BoringsList = new List<BoringDx>();
		public List<SurfaceSectionDx> SurfaceSectionList = new List<SurfaceSectionDx>();
		public List<SurfaceDx> SurfaceList = new List<SurfaceDx>();
		public ExtendsDx ProjectExtends = new ExtendsDx();

		/// <summary>
		/// Lookup mirrors of the lists above. Add, Remove and the Reset methods change each list
		/// and its dictionary together, and only RegenerateDictionaries rebuilds the dictionaries
		/// from the lists.
		/// </summary>
		private Dictionary<string, BeamSectionDx> DictBeamSection = new Dictionary<string, BeamSectionDx>();
		private Dictionary<string, WaleSectionDx> DictWaleSection = new Dictionary<string, WaleSectionDx>();
		private Dictionary<string, WallTemplateDx> DictWallTemplate = new Dictionary<string, WallTemplateDx>();
		private Dictionary<string, HydraulicSectionDx> DictHydraulicSection = new Dictionary<string, HydraulicSectionDx>();
		private Dictionary<string, WallSectionDx> DictWallSection = new Dictionary<string, WallSectionDx>();
		private Dictionary<string, NodeDx> DictNodes = new Dictionary<string, NodeDx>();
		private Dictionary<string, BoringDx> DictBorings = new Dictionary<string, BoringDx>();
		private Dictionary<string, SurfaceSectionDx> DictSurfaceSection = new Dictionary<string, SurfaceSectionDx>();
		private Dictionary<string, SurfaceDx> DictSurface = new Dictionary<string, SurfaceDx>();


		/// <summary>
		/// Empties every list and dictionary but leaves GlobalSettings and ProjectExtends as they
		/// are.
		/// </summary>
		public void Reset()
		{
			DictBeamSection.Clear();
			DictWaleSection.Clear();
			DictHydraulicSection.Clear();
			DictWallTemplate.Clear();
			DictWallSection.Clear();
			DictNodes.Clear();
			DictBorings.Clear();
			DictSurfaceSection.Clear();
			DictSurface.Clear();

			BeamSectionList.Clear();
			WaleSectionList.Clear();
			HydraulicSectionList.Clear();
			WallTemplateList.Clear();
			WallSectionList.Clear();
			NodesList.Clear();
			BoringsList.Clear();
			SurfaceSectionList.Clear();
			SurfaceList.Clear();
		}

		/// <summary>
		/// This method, ResetNodes and ResetSurfaces each clear one kind in both collections so
		/// they stay in step; every other kind is kept.
		/// </summary>
		public void ResetBeamSections()
		{
			DictBeamSection.Clear();
			BeamSectionList.Clear();

		}
		public void ResetNodes()
		{
			DictNodes.Clear();
			NodesList.Clear();
		}
		public void ResetSurfaces()
		{
			DictSurface.Clear();
			SurfaceList.Clear();
		}

		/// <summary>
		/// Only wall templates and wall sections are cleared.
		/// </summary>
		public void ClearWallDefinitions()
		{
			DictWallTemplate.Clear();
			DictWallSection.Clear();

			WallTemplateList.Clear();
			WallSectionList.Clear();
		}

		/// <summary>
		/// Clearing first keeps stale entries out of the rebuild. Dictionary.Add then throws
		/// ArgumentException for a tag repeated within one list and ArgumentNullException for a
		/// null tag, which leaves that dictionary partly filled and every later one empty.
		/// </summary>
		public void RegenerateDictionaries()
		{
			DictBeamSection.Clear();
			DictWaleSection.Clear();
			DictHydraulicSection.Clear();
			DictWallTemplate.Clear();
			DictWallSection.Clear();
			DictNodes.Clear();
			DictBorings.Clear();
			DictSurfaceSection.Clear();
			DictSurface.Clear();

			foreach (var item in BeamSectionList)
				DictBeamSection.Add(item.Tag, item);
			foreach (var item in WaleSectionList)
				DictWaleSection.Add(item.Tag, item);
			foreach (var item in HydraulicSectionList)
				DictHydraulicSection.Add(item.Tag, item);
			foreach (var item in WallTemplateList)
				DictWallTemplate.Add(item.Tag, item);
			foreach (var item in WallSectionList)
				DictWallSection.Add(item.Tag, item);
			foreach (var item in NodesList)
				DictNodes.Add(item.Tag, item);
			foreach (var item in BoringsList)
				DictBorings.Add(item.Tag, item);
			foreach (var item in SurfaceList)
				DictSurface.Add(item.Tag, item);
			foreach (var item in SurfaceSectionList)
				DictSurfaceSection.Add(item.Tag, item);
		}

		/// <summary>
		/// Replaces by tag: any old entry is removed and the new one appended, so it moves to the
		/// end of BeamSectionList. For example, [A, B, C] updated with a new B becomes [A, C, B].
		/// An unknown tag simply adds.
		/// </summary>
		public void UpdateBeamSection(BeamSectionDx bs)
		{
			RemoveBeamSection(bs.Tag);
			AddBeamSection(bs);
		}
		/// <summary>
		/// A duplicate tag throws DuplicateDefinitionException before either collection changes,
		/// which keeps the list and dictionary in step. A null Tag makes ContainsKey throw
		/// ArgumentNullException. Every Add method below follows the same rule.
		/// </summary>
		public void AddBeamSection(BeamSectionDx bs)
		{
			if (DictBeamSection.ContainsKey(bs.Tag))
			{
				DeepExProject.DuplicateDefinitionException ex = new DeepExProject.DuplicateDefinitionException("Duplicate Beam Section Definition");
				throw ex;
			}
			else
			{
				BeamSectionList.Add(bs);
				DictBeamSection.Add(bs.Tag, bs);
			}
		}
		public void AddWaleSection(WaleSectionDx ws)
		{
			if (DictWaleSection.ContainsKey(ws.Tag))
			{
				DeepExProject.DuplicateDefinitionException ex = new DeepExProject.DuplicateDefinitionException("Duplicate Wale Section Definition");
				throw ex;
			}
			else
			{
				WaleSectionList.Add(ws);
				DictWaleSection.Add(ws.Tag, ws);
			}
		}
		public void AddHydraulicSection(HydraulicSectionDx hs)
		{
			if (DictHydraulicSection.ContainsKey(hs.Tag))
			{
				DeepExProject.DuplicateDefinitionException ex = new DeepExProject.DuplicateDefinitionException("Duplicate Hydraulic Section Definition");
				throw ex;
			}
			else
			{
				HydraulicSectionList.Add(hs);
				DictHydraulicSection.Add(hs.Tag, hs);
			}
		}
		public void AddWallTemplate(WallTemplateDx ws)
		{
			if (DictWallTemplate.ContainsKey(ws.Tag))
			{
				DeepExProject.DuplicateDefinitionException ex = new DeepExProject.DuplicateDefinitionException("Duplicate Wall Template Definition");
				throw ex;
			}
			else
			{
				WallTemplateList.Add(ws);
				DictWallTemplate.Add(ws.Tag, ws);
			}
		}
		public void AddWallSection(WallSectionDx ws)
		{
			if (DictWallSection.ContainsKey(ws.Tag))
			{
				DeepExProject.DuplicateDefinitionException ex = new DeepExProject.DuplicateDefinitionException("Duplicate Wall Section Definition");
				throw ex;
			}
			else
			{
				WallSectionList.Add(ws);
				DictWallSection.Add(ws.Tag, ws);
			}
		}
		public void AddNode(NodeDx nd)
		{
			if (DictNodes.ContainsKey(nd.Tag))
			{
				DeepExProject.DuplicateDefinitionException ex = new DeepExProject.DuplicateDefinitionException("Duplicate Node Definition");
				throw ex;
			}
			else
			{
				NodesList.Add(nd);
				DictNodes.Add(nd.Tag, nd);
			}
		}
		public void AddBoring(BoringDx br)
		{
			if (DictBorings.ContainsKey(br.Tag))
			{
				DeepExProject.DuplicateDefinitionException ex = new DeepExProject.DuplicateDefinitionException("Duplicate Boring Definition");
				throw ex;
			}
			else
			{
				BoringsList.Add(br);
				DictBorings.Add(br.Tag, br);
			}
		}
		public void AddSurface(SurfaceDx ns)
		{
			if (DictSurface.ContainsKey(ns.Tag))
			{
				DeepExProject.DuplicateDefinitionException ex = new DeepExProject.DuplicateDefinitionException("Duplicate Surface Definition");
				throw ex;
			}
			else
			{
				SurfaceList.Add(ns);
				DictSurface.Add(ns.Tag, ns);
			}
		}
		public void AddSurfaceSection(SurfaceSectionDx nss)
		{
			if (DictSurfaceSection.ContainsKey(nss.Tag))
			{
				DeepExProject.DuplicateDefinitionException ex = new DeepExProject.DuplicateDefinitionException("Duplicate Surface Section Definition");
				throw ex;
			}
			else
			{
				SurfaceSectionList.Add(nss);
				DictSurfaceSection.Add(nss.Tag, nss);
			}
		}

		/// <summary>
		/// Each Remove method passes its own kind's list and dictionary to removeFromDb.
		/// </summary>
		public void RemoveBeamSection(string tag)
		{
			removeFromDb<BeamSectionDx>(tag, BeamSectionList, DictBeamSection);
		}
		public void RemoveWaleSection(string tag)
		{
			removeFromDb<WaleSectionDx>(tag, WaleSectionList, DictWaleSection);
		}
		public void RemoveHydraulicSection(string tag)
		{
			removeFromDb<HydraulicSectionDx>(tag, HydraulicSectionList, DictHydraulicSection);
		}
		public void RemoveWallTemplate(string tag)
		{
			removeFromDb<WallTemplateDx>(tag, WallTemplateList, DictWallTemplate);
		}
		public void RemoveWallSection(string tag)
		{
			removeFromDb<WallSectionDx>(tag, WallSectionList, DictWallSection);
		}
		public void RemoveNode(string tag)
		{
			removeFromDb<NodeDx>(tag, NodesList, DictNodes);
		}
		public void RemoveBoring(string tag)
		{
			removeFromDb<BoringDx>(tag, BoringsList, DictBorings);
		}
		public void RemoveSurface(string tag)
		{
			removeFromDb<SurfaceDx>(tag, SurfaceList, DictSurface);
		}
		public void RemoveSurfaceSection(string tag)
		{
			removeFromDb<SurfaceSectionDx>(tag, SurfaceSectionList, DictSurfaceSection);
		}


		/// <summary>
		/// A null tag makes ContainsKey throw ArgumentNullException and an unknown tag returns
		/// null; the other ByTag getters behave the same.
		/// </summary>
		public BeamSectionDx GetBeamSectionByTag(string tag)
		{
			if (DictBeamSection.ContainsKey(tag))
				return DictBeamSection[tag];
			else
				return null;
		}

		public WaleSectionDx GetWaleSectionByTag(string tag)
		{
			if (DictWaleSection.ContainsKey(tag))
				return DictWaleSection[tag];
			else
				return null;
		}

		public HydraulicSectionDx GetHydraulicSectionByTag(string tag)
		{
			if (DictHydraulicSection.ContainsKey(tag))
				return DictHydraulicSection[tag];
			else
				return null;
		}
		public WallTemplateDx GetWallTemplateByTag(string tag)
		{
			if (DictWallTemplate.ContainsKey(tag))
				return DictWallTemplate[tag];
			else
				return null;
		}

		public WallSectionDx GetWallSectionByTag(string tag)
		{
			if (DictWallSection.ContainsKey(tag))
				return DictWallSection[tag];
			else
				return null;

		}

		public NodeDx GetNodeByTag(string tag)
		{
			if (DictNodes.ContainsKey(tag))
				return DictNodes[tag];
			else
				return null;
		}

		public BoringDx GetBoringByTag(string tag)
		{
			if (DictBorings.ContainsKey(tag))
				return DictBorings[tag];
			else
				return null;
		}

		public SurfaceDx GetSurfaceByTag(string tag)
		{
			if (DictSurface.ContainsKey(tag))
				return DictSurface[tag];
			else
				return null;
		}

		public SurfaceSectionDx GetSurfaceSectionByTag(string tag)
		{
			if (DictSurfaceSection.ContainsKey(tag))
				return DictSurfaceSection[tag];
			else
				return null;
		}
		public WallSectionDx GetWallSectionByIndex(int index)
		{
			ListManager lm = new ListManager();
			return (WallSectionDx)lm.GetItemByIndex(WallSectionList, index);
		}
		public int GetWallSectionIndexByTag(string tag)
		{
			return ListManager.GetTagIndex(WallSectionList, tag);
		}

		/// <summary>
		/// Uses the dictionary to find the stored object, then removes that object from the list
		/// and the key from the dictionary. An unknown tag changes nothing and raises no error.
		/// </summary>
		private static void removeFromDb<T>(string tag, List<T> dbList, Dictionary<string, T> dbDict)
		{
			if (dbDict.ContainsKey(tag))
			{

				T temp = dbDict[tag];
				dbList.Remove(temp);
				dbDict.Remove(tag);
			}
		}
	}
}
