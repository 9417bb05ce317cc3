/*
 * Keeps a project's reusable components in one tagged list and defines the component and section
 * data types stored in it. AddComponent gives each new component a tag no other component holds,
 * either generated or checked. The per-kind getters build their lists from ComponentList on first
 * request and cache them until the next successful add. Beam types get their cross-section from an
 * embedded BeamSectionDx or, failing that, by tag through the static database reference. The
 * remaining classes are mostly field holders with defaults, several implementing IUniqueKey so
 * tags and names can be read and set the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeepExLink
{
	public class ComponentCollectionDx
	{
		public string Tag;

		public List<FlexibleComponentDx> ComponentList = new List<FlexibleComponentDx>();
		/// <summary>
		/// Shared by every instance; DeepExProject.SetDatabaseReferences assigns it together with
		/// the other types' dbRef fields.
		/// </summary>
		public static DeepExRefTypeDatabase dbRef;

		public KeyManager keyManager = new KeyManager();
		public ListManager listManager = new ListManager();

		/// <summary>
		/// Next number for auto tags. It advances on every attempt in AddComponent, including tags
		/// skipped because they are taken, and nothing here lowers it.
		/// </summary>
		public int autoCounter = 0;

		// Cache fields
		private List<ConcreteTypeDx> cachedConcretes;
		/// <summary>
		/// Each cache is null until its getter first runs and goes back to null in resetCache. The
		/// getters hand out the cached list itself, so every caller shares one instance.
		/// </summary>
		private List<LaggingTypeDx> cachedLaggings;
		private List<BeamTypeDx> cachedBeams;
		private List<RebarCollectionDx> cachedRebars;
		private List<SheetTypeDx> cachedSheetPiles;
		private List<ReferencePointDx> cachedReferencePoints;
		private List<SlabTypeDx> cachedSlabs;
		private List<HydraulicComponentDx> cachedHydraulics;


		public ComponentCollectionDx()
		{
			// getNextAutoTag writes its own "COMP_" literal and does not read KeyPrefix.
			keyManager.KeyPrefix = "COMP_";
			keyManager.NamePrefix = "Component ";
		}


		/// <summary>
		/// Formats the counter to at least three digits, then advances it: 0 gives COMP_000, 7
		/// gives COMP_007 and 1000 gives COMP_1000.
		/// </summary>
		string getNextAutoTag()
		{
			string newTag = ("COMP_" + (autoCounter.ToString("D3")));
			autoCounter++;
			return newTag;
		}

		/// <summary>
		/// Runs after each successful add so the next getter rebuilds its list. Code that edits
		/// ComponentList directly does not run it, and the caches keep their old contents until the
		/// next add.
		/// </summary>
		void resetCache()
		{
			cachedConcretes = null;
			cachedLaggings = null;
			cachedBeams = null;
			cachedRebars = null;
			cachedSheetPiles = null;
			cachedReferencePoints = null;
			cachedSlabs = null;
			cachedHydraulics = null;
		}

		public List<ConcreteTypeDx> GetConcretes()
		{
			// Built once from ComponentList and returned as the same list on later calls; each
			// getter below works the same way with its own cache field.
			return cachedConcretes ?? (cachedConcretes = Utilities.GetSpecificTypesFromBaseList<ConcreteTypeDx, FlexibleComponentDx>(ref ComponentList));
		}

		public List<LaggingTypeDx> GetLaggings()
		{
			return cachedLaggings ?? (cachedLaggings = Utilities.GetSpecificTypesFromBaseList<LaggingTypeDx, FlexibleComponentDx>(ref ComponentList));
		}

		public List<BeamTypeDx> GetBeams()
		{
			return cachedBeams ?? (cachedBeams = Utilities.GetSpecificTypesFromBaseList<BeamTypeDx, FlexibleComponentDx>(ref ComponentList));
		}

		public List<RebarCollectionDx> GetRebars()
		{
			return cachedRebars ?? (cachedRebars = Utilities.GetSpecificTypesFromBaseList<RebarCollectionDx, FlexibleComponentDx>(ref ComponentList));
		}

		public List<SheetTypeDx> GetSheetPiles()
		{
			return cachedSheetPiles ?? (cachedSheetPiles = Utilities.GetSpecificTypesFromBaseList<SheetTypeDx, FlexibleComponentDx>(ref ComponentList));
		}

		public List<HydraulicComponentDx> GetHydraulicComponents()
		{
			return cachedHydraulics ?? (cachedHydraulics = Utilities.GetSpecificTypesFromBaseList<HydraulicComponentDx, FlexibleComponentDx>(ref ComponentList));
		}

		public List<ReferencePointDx> GetAnchoringNodes()
		{
			return cachedReferencePoints ?? (cachedReferencePoints = Utilities.GetSpecificTypesFromBaseList<ReferencePointDx, FlexibleComponentDx>(ref ComponentList));
		}

		public List<SlabTypeDx> GetSlabs()
		{
			return cachedSlabs ?? (cachedSlabs = Utilities.GetSpecificTypesFromBaseList<SlabTypeDx, FlexibleComponentDx>(ref ComponentList));
		}

		/// <summary>
		/// Null, empty or single-space tags get the next auto tag that no component holds yet; any
		/// other tag must not already exist or a DuplicateDefinitionException is thrown and nothing
		/// is added.
		/// </summary>
		public void AddComponent(FlexibleComponentDx newComponent)
		{
			// Check for Prazan
			if (newComponent.Tag == null || newComponent.Tag == "" || newComponent.Tag == " ")
			{
				// Repeats until a generated tag is free. For example, if COMP_000 and COMP_001
				// exist and autoCounter is 0, the third pass assigns COMP_002 and autoCounter ends
				// at 3. A tag of two spaces never reaches here and counts as an explicit tag.
				do
				{
					newComponent.Tag = getNextAutoTag();
				} while (GetComponentByTag(newComponent.Tag) != null);

				ComponentList.Add(newComponent);
			}
			else if (GetComponentByTag(newComponent.Tag) == null)
			{
				ComponentList.Add(newComponent);
			}
			else
			{
				// Thrown before resetCache, so a rejected component leaves the list and the caches
				// unchanged.
				DeepExProject.DuplicateDefinitionException ex = new DeepExProject.DuplicateDefinitionException("Duplicate Component Definition");
				throw ex;
			}
			resetCache();
		}
		/// <summary>
		/// Linear scan using ordinal string equality that returns the first match or null; a null
		/// tag matches a component whose Tag is null.
		/// </summary>
		public FlexibleComponentDx GetComponentByTag(string tag)
		{
			foreach (var item in ComponentList)
			{
				if (item.Tag == tag)
					return item;
			}
			return null;
		}
	}

	public class ReferencePointDx : FlexibleComponentDx
	{
		public ReferencePointDx()
		{
		}
	}

	public class BeamTypeDx : FlexibleComponentDx
	{
		public int Type;     // see enum BeamGeneratorTypes
		public string SectionTag = "DEFAULT";				// Steel section with respective dimensions
		public double Length = 1;
		public BeamSectionDx InternalSection;

		/// <summary>
		/// The embedded section takes precedence over SectionTag. For an unknown tag the database
		/// returns null, and GetWidth then throws NullReferenceException.
		/// </summary>
		public BeamSectionDx GetSection()
		{
			if (InternalSection != null)
			{
				return InternalSection;
			}
			else
			{
				return DeepExEntity.dbRef.GetBeamSectionByTag(this.SectionTag);
			}
		}

		public double GetWidth()
		{
			return GetSection().Bf;
		}


		/// <summary>
		/// InternalSection is assigned by reference, so the copy and the original share one
		/// BeamSectionDx, and edits to its fields show in both.
		/// </summary>
		public BeamTypeDx Copy()
		{
			BeamTypeDx newCopy = new BeamTypeDx();
			duplicateBasePropertiesTo(newCopy);
			newCopy.Type = this.Type;
			newCopy.SectionTag = this.SectionTag;
			newCopy.Length = this.Length;
			newCopy.InternalSection = this.InternalSection;

			return newCopy;
		}
	}

	public partial class BeamSectionDx : IUniqueKey
	{
		public int Type = 0;            // see enum BeamGeneratorTypes

		// Unique Key
		public string Name = " ";
		/// <summary>
		/// The database keys beam sections by Tag, so two sections left at this default
		/// single-space tag cannot both be added.
		/// </summary>
		public string Tag = " ";

		// Common
		public double H = 0.3; // HB
		public double Bf = 0.2; //BB

		// IPE/HEA/HEB
		public double Tp = 0.03;
		public double Tf = 0.03;
		public double Tfbot = 0.03;
		public double Tw = 0.03;

		// IPB/HEM
		public double Bfbot = 0.2; // BBB

		// U
		public double Hend = 0.3;

		/// <summary>
		/// Passes this section's own Type to the overload that takes a type.
		/// </summary>
		public Polyline3D GetSectionGeneratorByType()
		{
			return GetSectionGeneratorByType(this.Type);
		}

		/// <summary>
		/// Flat orientation swaps the two dimensions. With the defaults H 0.3 and Bf 0.2,
		/// GetWidth(true) is 0.3 and GetHeight(true) is 0.2, the reverse of the upright case.
		/// </summary>
		public double GetWidth(bool isFlat)
		{
			if (isFlat)
				return H;
			else
				return Bf;
		}

		public double GetHeight(bool isFlat)
		{
			if (isFlat)
				return Bf;
			else
				return H;
		}

		public string getTag()
		{
			return Tag;
		}
		public void setTag(string newKey)
		{
			Tag = newKey;
		}
		public string getName()
		{
			return Name;
		}
		public void setName(string newName)
		{
			Name = newName;
		}
	}

	public class LaggingTypeDx : FlexibleComponentDx
	{
		public int Type = 0;                    // Curved or Flat
		public double Thickness = 0.2;			// [m] Thickness of the lagging (i.e. shotcrete)
		public double Height = 0.3;             // [m] An approximate height of the sott, used to generate the soft types. Confront with the database for common heights (not mandatory)
		public double Length = 1;               // [m] The length of the component
		public double ArchingAngle = 0;			// [deg] The angle of the arch. Only applies to carch type elements 
	}

	public class ConcreteTypeDx : FlexibleComponentDx
	{
		// Type of component
		public int Type = 4;

		public Polyline3D CustomGeneratorLine = null;

		// Beam handling parameters
		public double H = 1;					// [m] Depth of straight type or Inner Radius/width of gate types
		public double Tf = 0.35;					// [m] Top thickness 
		public double Tw = 0.35;					// [m] Bottom thickness
		public double Bf = 1;					// [m] Inner width
		public double Dinside = 0.8;			// [m] Deprecated				
	}

	public class SlabTypeDx : FlexibleComponentDx
	{
		public int Type = 0;						// Inference from program head. Not meant for User Input
		public Polyline3D CustomGeneratorLine = null;							// Global coordiantes				(will override "Type")
		public Vertex Dimension = new Vertex(3, 3, 1);      // x = Radius		y =		Height of Work Surface			z = Columns X / Thickness of slab

		public SlabTypeDx()
		{ }
	}

	public class HydraulicComponentDx : FlexibleComponentDx
	{
		public int Type = 0;                    // See enum HydraulicGeneratorTypes
		public bool isReverse = false;
		public double Lpos;
		public double Length;
		public double LengthFull;

		public double RangeMin;
		public double RangeMax;

		/// <summary>
		/// A Type outside the four cases gives an empty string. The 0.## format keeps at most two
		/// decimals, so Length 2.456 prints as L=2.46 and Length 3 as L=3.
		/// </summary>
		public string GetDescription()
		{
			string report = "";
			switch (this.Type)
			{
				case dxTypes.hydraulicComponent.MAIN:
					report = String.Format("Main (L={0:0.##})", Length);
					break;
				case dxTypes.hydraulicComponent.HYDRAULIC_INN:
					report = String.Format("Hydraulic Inner (L={0:0.##})", Length);
					break;
				case dxTypes.hydraulicComponent.HYDRAULIC_OUT:
					report = String.Format("Hydraulic outer (L={0:0.##})", Length);
					break;
				case dxTypes.hydraulicComponent.TRANSITION:
					report = String.Format("Transition (L={0:0.##})", Length);
					break;
			}
			return report;
		}
	}

	public class RebarTypeDx : FlexibleComponentDx
	{
		/// <summary>
		/// The f suffix makes these float literals that are widened to double, so Width holds about
		/// 0.200000003 rather than exactly 0.2; the same holds for the other suffixed values here.
		/// </summary>
		public double Width = 0.2f;
		public double Height = 0.3f;
		public double Length = 1f;
		public double Diameter = 0.03f;
		public double Clearance = 0.03f;
		public int RebarCount = 5;
		public int ShearType = 0;
		public int ShearCount = 10;
		public double ShearDiameter = 0.03f;
		public double Spacing = 1;
		public int Repetitions = 1;
	}

	public class SheetTypeDx : FlexibleComponentDx
	{
		public string Designation;
		public string Shape;
		public string Interlock;
		public double b;
		public double h;
		public double Tw;
		public double Tf;
		public double Alpha;
		public bool HasPolyline = false;
		public Polyline3D CustomGeneratorLine = null;
	}

	public class RebarCollectionDx : FlexibleComponentDx
	{
		public List<RebarPositionedDx> RebarItems = new List<RebarPositionedDx>();
		public List<RebarShearPositionedDx> RebarShearItems = new List<RebarShearPositionedDx>();
	}

	public class RebarPositionedDx : IUniqueKey
	{
		public string getTag()
		{
			return Tag;
		}
		public void setTag(string newKey)
		{
			Tag = newKey;
		}
		/// <summary>
		/// The IUniqueKey name maps onto Designation, whereas BeamSectionDx keeps a separate Name
		/// field.
		/// </summary>
		public string getName()
		{
			return Designation;
		}
		public void setName(string newName)
		{
			Designation = newName;
		}

		public string Designation;
		public string Tag;
		public Vertex Position = new Vertex();
		public double Diameter;
	}

	public class RebarShearPositionedDx : IUniqueKey
	{
		public string getTag()
		{
			return Tag;
		}
		public void setTag(string newKey)
		{
			Tag = newKey;
		}
		public string getName()
		{
			return Designation;
		}
		public void setName(string newName)
		{
			Designation = newName;
		}

		public string Designation;
		public string Tag;

		public int Type = 1;
		public Vertex Position = new Vertex();
		public double RadialRadius = 1;
		/// <summary>
		/// As in RebarTypeDx, these float literals widen to double, so Diameter and Clearance are
		/// not exactly 0.03.
		/// </summary>
		public double Diameter = 0.03f;
		public Polyline3D CustomGeneratorLine = null;

		public double Clearance = 0.03f;

		public int ShearType = 1;
		public double Spacing = 1;
	}
}
