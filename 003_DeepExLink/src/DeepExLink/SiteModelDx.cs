/*
 * Holds a site model: tagged lists of wall perimeters, supports, stages, wales, footings,
 * buildings, bearing plate types, graphs, borings, soils, topo point collections and tunnel
 * networks. It offers add, lookup, remove and reset helpers over those lists. Most Add methods
 * check the tag first and throw DuplicateDefinitionException on a repeat, while supports, wales,
 * tunnel networks and topo points are appended unchecked. Stages store active elements only as
 * tags, so the activation helpers here turn stage indices into calls on each StageDx. Wale
 * geometry is worked out from the wales found through each wale's start and end connection tags,
 * then turned into beam components.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

using DeepExLink;
using ValriLix.Dtm;
using static DeepExLink.WallPerimeterDx;
using ValriLix;
using static DeepExLink.WaleSegmentDx;
using ValriLix.Entities;


namespace DeepExLink
{

    public class SiteModelDx
    {
        /// <summary>
        /// Static, so one reference is shared by every SiteModelDx instance.
        /// </summary>
        public static DeepExRefTypeDatabase dbRef;
        public string Name = "Default Model";
        public string Tag = "DEFAULT";
        public bool isLegacy2DSection = true;
        public TransformDx Transform = new TransformDx();

        public TransformDx InitialPositionMR = new TransformDx();


        /// <summary>
        /// The lists are public and looked up by each item's Tag, so code that edits them directly
        /// bypasses the duplicate checks in the Add methods.
        /// </summary>
        public List<WallPerimeterDx> WallPerimeterList = new List<WallPerimeterDx>();
        public List<SupportDx> SupportsList = new List<SupportDx>();
        public List<StageDx> StagesList = new List<StageDx>();
        public List<WaleSegmentDx> WalesList = new List<WaleSegmentDx>();
        public List<FootingsDx> FootingsList = new List<FootingsDx>();
        public List<BuildingDx> BuildingsList = new List<BuildingDx>();
        public List<BearingPlateDX> BearingPlateTypeList = new List<BearingPlateDX>();
        public List<GraphDx> ResultGraphsList = new List<GraphDx>();
        public List<BoringDx> BoringsList = new List<BoringDx>();
        public List<SoilTypeDx> SoilsList = new List<SoilTypeDx>();
        public List<TopoPointCollection> PointCollections = new List<TopoPointCollection>();
        public List<TunnelNetworkDx> TunnelNetworksList = new List<TunnelNetworkDx>();


        /// <summary>
        /// Shared ListManager instances used by the footing, building, plate and graph helpers; the
        /// wall perimeter and wale lookups create a fresh ListManager on each call instead.
        /// </summary>
        public ListManager BearingPlateListManager = new ListManager();
        public ListManager footingListManager = new ListManager();
        public ListManager buildingListManager = new ListManager();
        public ListManager ResultGraphsListManager = new ListManager();




        /// <summary>
        /// -1 means no stage is current; CreateNewStage points it at the newest stage and
        /// ResetStages returns it to -1.
        /// </summary>
        public int CurrentStageIndex = -1;
        /// <summary>
        /// Index into PointCollections read by ActivePoints and AddTopoPoint;
        /// AddTopoPointCollection moves it to the newest collection.
        /// </summary>
        public int ActivePointListIndex = 0;


        /// <summary>
        /// Returns -1 when there are no stages; three stages give 2.
        /// </summary>
        public int MaxStageIndex()
        {
            return StagesList.Count-1;

        }

        /// <summary>
        /// The duplicate check goes through GetWallPerimeter, so a second perimeter with an
        /// existing tag throws and the list is left unchanged.
        /// </summary>
        public void AddWallPerimeter(WallPerimeterDx wp)
        {
            if (GetWallPerimeter(wp.Tag) ==null)
            {
                WallPerimeterList.Add(wp);

            }
            else
            {
                DeepExProject.DuplicateDefinitionException eex = new DeepExProject.DuplicateDefinitionException("Duplicate Wall Perimeter Definition");
                throw eex;
            }
        }

        /// <summary>
        /// Linear search that returns the first perimeter whose tag matches exactly
        /// (case-sensitive), or null.
        /// </summary>
        public WallPerimeterDx GetWallPerimeter(string tag)
        {
            foreach (var wp in WallPerimeterList)
            {
                if (wp.Tag == tag)
                {
                    return wp;
                }
            }
            return null;
        }


        public WallPerimeterDx GetWallPerimeterByIndex(int index)
        {

            ListManager lm = new ListManager();
            return (WallPerimeterDx)lm.GetItemByIndex(WallPerimeterList, index);

        }
        /// <summary>
        /// Clears only each stage's surface tag list; surface section tags and the surface objects
        /// behind the tags are untouched.
        /// </summary>
        public void ClearAllSurfaces()
        {
            foreach (var st in StagesList)
            {
                st.ClearSurfaces();
            }
        }

        public int GetWallPerimeterIndexByTag(string tag)
        {
            return ListManager.GetTagIndex(WallPerimeterList, tag);
        }

        /// <summary>
        /// Searches perimeters in list order and returns the first match, so if two perimeters hold
        /// the same segment tag the earlier perimeter wins.
        /// </summary>
        public WallSegmentDx FindSegmentByTag(string tag)
        {
            foreach (var wp in WallPerimeterList)
            {
                WallSegmentDx gotSegment = wp.GetWallSegmentByTag(tag);
                if (gotSegment != null)
                {
                    return gotSegment;
                }
            }

            return null;
        }

        /// <summary>
        /// Same search as FindSegmentByTag, but it returns the perimeter that owns the segment
        /// instead of the segment.
        /// </summary>
        public WallPerimeterDx FindWallPerimeterContainingSegmentByTag(string tag)
        {
            foreach (var wp in WallPerimeterList)
            {
                WallSegmentDx gotSegment = wp.GetWallSegmentByTag(tag);
                if (gotSegment != null)
                {
                    return wp;
                }
            }

            return null;
        }


        /// <summary>
        /// Stops at the first perimeter that reports a removal and returns that perimeter's tag, so
        /// at most one segment goes per call; returns null when no perimeter held the tag.
        /// </summary>
        public string RemoveSegmentByTag(string tag)
        {
            bool isRemoved = false;

            foreach (var wp in WallPerimeterList)
            {
                isRemoved = wp.RemoveSegmentByTag(tag);
                if (isRemoved == true)
                {
                    return wp.Tag;
                }
            }
            return null;
        }

        public WaleSegmentDx GetWaleSegmentByTag(string tag)
        {

            ListManager lm = new ListManager();
            return (WaleSegmentDx)lm.GetItemByTag(WalesList, tag);
        }

        /// <summary>
        /// The angle and beam methods below treat a null result from these connection lookups as an
        /// unconnected end.
        /// </summary>
        public WaleSegmentDx GetWaleConnectedAtStart(WaleSegmentDx w)
        {
            return GetWaleSegmentByTag(w.ConnectionTagStart);
        }
        public WaleSegmentDx GetWaleConnectedAtEnd(WaleSegmentDx w)
        {
            return GetWaleSegmentByTag(w.ConnectionTagEnd);
        }

        /// <summary>
        /// Gets angle of w.AngleEndHor to nex  Wale
        /// </summary>
        /// <param name="w"></param>
        /// <returns></returns>
        public double GetWaleAngleToNext(WaleSegmentDx w)
        {
            WaleSegmentDx wNext = GetWaleConnectedAtEnd(w);
            if (wNext == null)
                return (180); // return default 180 degrees (stright horisontal)
            else
            {
                double AngMRw = w.Transform.Rotation.x;
                double AngMRwNext = wNext.Transform.Rotation.x;

                // The heading of this wale minus the heading of the next, plus 180, so a straight
                // continuation gives 180. Example: w at 30° and next at 10° give 30 - 10 + 180 =
                // 200, which the normalisation keeps as 200.
                double angOut = AngMRw - AngMRwNext + 180;

                return Utilities.Calculations.NormalizeAngle0to360(angOut);
            }
        }

        /// <summary>
        /// Gets angle of w.AngleStartHor to previous  Wale
        /// </summary>
        /// <param name="w"></param>
        /// <returns></returns>
        public double GetWaleAngleFromPrevious(WaleSegmentDx w)
        {
            WaleSegmentDx wPrevious = GetWaleConnectedAtStart(w);
            if (wPrevious == null)
                return (180); // return default 180 degrees (stright horisontal)
            else
            {
                double AngMRw = w.Transform.Rotation.x;
                double AngMRwPrevious = wPrevious.Transform.Rotation.x;
                // Mirror of GetWaleAngleToNext with the operands swapped: previous at 10° and w at
                // 30° give 10 - 30 + 180 = 160.
                double angOut = AngMRwPrevious - AngMRw + 180;
                return Utilities.Calculations.NormalizeAngle0to360(angOut);
                  
            }
        }

        /// <summary>
        /// Signed turn from this wale's heading to the next one's, in (-180, 180], or 0 when
        /// nothing is connected. Example: 30° to 10° gives -20, the same value
        /// UpdateWaleConnections gets as 180 - 200.
        /// </summary>
        public double GetWaleAngleToNextNormalized(WaleSegmentDx w)
        {
            WaleSegmentDx wNext = GetWaleConnectedAtEnd(w);
            if (wNext == null)
                return (0);
            else
            {
                return Utilities.Calculations.AngleDifferenceDegMinus180to180(w.Transform.Rotation.x, wNext.Transform.Rotation.x);
            }

        }

        /// <summary>
        /// Signed turn from the previous wale's heading to this one's, or 0 at an unconnected
        /// start.
        /// </summary>
        public double GetWaleAngleFromPreviousNormalized(WaleSegmentDx w)
        {
            WaleSegmentDx wPrevious = GetWaleConnectedAtStart(w);
            if (wPrevious == null)
                return (0);
            else
            {
                return Utilities.Calculations.AngleDifferenceDegMinus180to180(wPrevious.Transform.Rotation.x, w.Transform.Rotation.x);
            }
        }

        /// <summary>
        /// Builds a beam that carries the given section itself (SectionTag INTERNAL). It starts at
        /// startPos along x, has y set to half the width from GetWidth(false), and takes the length
        /// given.
        /// </summary>
        public BeamTypeDx GenerateHydWaleComponent(BeamSectionDx beamSection, double startPos, double length)
        {
            BeamTypeDx outBeam = new BeamTypeDx()
            {
                SectionTag = "INTERNAL",
                InternalSection = beamSection
            };

            outBeam.Transform.Position.y = beamSection.GetWidth(false) / 2.0;
            outBeam.Transform.Position.x = startPos;
            outBeam.Length = length;
            return outBeam; 
            
        }

        /// <summary>
        /// Same as GenerateHydWaleComponent except that y is not set, so no half-width offset is
        /// applied.
        /// </summary>
        public BeamTypeDx GenerateHydSuportComponent(BeamSectionDx beamSection, double startPos, double length)
        {
            BeamTypeDx outBeam = new BeamTypeDx()
            {
                SectionTag = "INTERNAL",
                InternalSection = beamSection
            };

            outBeam.Transform.Position.x = startPos;
            outBeam.Length = length;
            return outBeam;

        }


        /// <summary>
        /// Converts the wale as an internal BeamTypeDx object.
        /// Determines geometric properties based in Wale's properties. For example width, height, section based on imported profile,
        /// position depending on Wale's offset, length depending on angles and connections etc.
        /// </summary>
        /// <param name="wale"></param>
        /// <returns></returns>
        public BeamTypeDx GenerateWaleBeam(WaleSegmentDx wale)
        {
            if (wale.Type == dxTypes.wale.REGULAR)
            {
                BeamTypeDx outBeam = new BeamTypeDx()
                {
                    SectionTag = wale.WaleSectionTag,
                    
                };

                // Half the wale depth (Dimension.z) times the sine of the end angle, so a square
                // end gives 0. Example: an end angle of 30° and a depth of 0.6 give sin 30° × 0.3
                // = 0.15.
                double startPointOffset = Math.Sin(Util.DegToRad(wale.AngleStartHor)) * (wale.Dimension.z / 2.0);

                double endPointOffset = Math.Sin(Util.DegToRad(wale.AngleEndHor)) * (wale.Dimension.z / 2.0);

                // For connection type 1 with a wale found at that end, the offset also grows by
                // the neighbour's depth divided by the cosine of this end's angle. Example: angle
                // 0 and a neighbour depth of 0.5 add 0.5.
                if(wale.ConnectionTypeStart ==1)
                {
                    WaleSegmentDx wPrevious = GetWaleConnectedAtStart(wale);
                    if(wPrevious!=null)
                    {
                        startPointOffset = startPointOffset + (wPrevious.Dimension.z / Math.Cos(Util.DegToRad(wale.AngleStartHor)));
                    }

                }

                if (wale.ConnectionTypeEnd == 1)
                {
                    WaleSegmentDx wNext = GetWaleConnectedAtEnd(wale);
                    if (wNext != null)
                    {
                        endPointOffset = endPointOffset  + (wNext.Dimension.z / Math.Cos(Util.DegToRad(wale.AngleEndHor)));
                    }

                }
                // Worked case: Dimension.x 10, start offset 0.5 and end offset 0.15 shift the beam
                // 0.5 along x and half the depth along y, and give a length of 10 - 0.5 - 0.15 =
                // 9.35.
                outBeam.Transform.Position.y += (wale.Dimension.z / 2.0);

                outBeam.Transform.Position.x += startPointOffset;
                outBeam.Length = wale.Dimension.x  - startPointOffset - endPointOffset;
                return outBeam;
            }
            else
            {
                // Only regular wales produce a beam. Callers get null for every other type.
                return null;
            }
            
        }


        /// <summary>
        /// Sets only the end angle, as 180 minus GetWaleAngleToNext, so a straight or unconnected
        /// end becomes 0 and the 30°→10° case becomes -20. AngleStartHor is not changed here.
        /// </summary>
        public void UpdateWaleConnections(WaleSegmentDx w)
        {
            w.AngleEndHor = 180.0 - GetWaleAngleToNext(w);

        }

        /// <summary>
        /// Sets every wale's end angle from the wale connected after it.
        /// </summary>
        public void UpdateWalePerimeterAngles()
        {
            // The order of the wales does not matter, because each result reads only headings
            // (Rotation.x) and never another wale's updated angle.
            foreach (var w in WalesList)
            {
                UpdateWaleConnections(w);
            }
        }

        /// <summary>
        /// AddStage runs first, so a duplicate tag throws before CurrentStageIndex moves; on
        /// success the new stage becomes the current one.
        /// </summary>
        public StageDx CreateNewStage(string tag, string name)
        {
            StageDx stage = new StageDx()
            {
                Tag = tag,
                Name = name
            };

            AddStage(stage);
            CurrentStageIndex = StagesList.Count - 1;
            return stage;
        }


        public void AddStage(StageDx stg)
        {
            if (GetStageByTag(stg.Tag) == null)
            {
                StagesList.Add(stg);
            }
            else
            {
                DeepExProject.DuplicateDefinitionException eex = new DeepExProject.DuplicateDefinitionException("Duplicate Stage Definition");
                throw eex;
            }
        }

        public void AddSupport(SupportDx newSupport)
        {
            SupportsList.Add(newSupport);
        }

        public void AddWale(WaleSegmentDx newWale)
        {
            WalesList.Add(newWale);
        }

        public void AddTunnelNetwork(TunnelNetworkDx newTunnelNetwork)
        {
            TunnelNetworksList.Add(newTunnelNetwork);
        }


        /// <summary>
        /// Indices at or past the stage count are skipped silently, and a stage never lists the tag
        /// twice because SetSupportActive ignores repeats. The wale, footing and building variants
        /// below follow the same rule.
        /// </summary>
        public void SetSupportActiveStagesByIndex(SupportDx support, List<int> indexList)
        {
            foreach (int ind in indexList)
            {
                if (ind < StagesList.Count)
                {
                    StagesList[ind].SetSupportActive(support.Tag);
                }
            }
        }

        public void SetWaleActiveStagesByIndex(WaleSegmentDx wale, List<int> indexList)
        {
            foreach (int ind in indexList)
            {
                if (ind < StagesList.Count)
                {
                    StagesList[ind].SetWaleActive(wale.Tag);
                }
            }
        }

        public void SetFootingActiveStagesByIndex(FootingsDx foots, List<int> indexList)
        {
            foreach (int ind in indexList)
            {
                if (ind < StagesList.Count)
                {
                    StagesList[ind].SetFootingActive(foots.Tag);
                }
            }
        }

        public void SetBuildingActiveStagesByIndex(BuildingDx build, List<int> indexList)
        {
            foreach (int ind in indexList)
            {
                if (ind < StagesList.Count)
                {
                    StagesList[ind].SetBuildingActive(build.Tag);
                }
            }
        }



        /// <summary>
        /// Clears only perimeters, supports and stages (which also resets CurrentStageIndex);
        /// wales, footings, buildings, soils, borings, points, graphs, plate types and tunnels each
        /// need their own Reset call.
        /// </summary>
        public void ResetModel()
        {
            ResetWallPerimeters();
            ResetSupports();
            ResetStages();
        }
        public void ResetPoints()
        {
            PointCollections.Clear();
        }
        public void ResetWallPerimeters()
        {
            WallPerimeterList.Clear();
        }
        public void ResetSupports()
        {
            SupportsList.Clear();
        }

        public void ResetWales()
        {
            WalesList.Clear();
        }

        public void ResetStages()
        {
            StagesList.Clear();
            CurrentStageIndex = -1;
        }

        public void ResetFootings()
        {
            FootingsList.Clear();
        }
        public void ResetBuildings()
        {
            BuildingsList.Clear();
        }

        public void ResetResultGraphs()
        {
            ResultGraphsList.Clear();
        }

        public void ResetBorings()
        {
            BoringsList.Clear();
        }

        public void ResetSoils()
        {
            SoilsList.Clear();
        }

        public void ResetBearingPlateTypes()
        {
            BearingPlateTypeList.Clear();
        }

        public void ResetTunnels()
        {
            TunnelNetworksList.Clear();
        }



        /// <summary>
        /// Scans stages in order and returns the first index whose active supports hold the tag, so
        /// a support active in stages 2 and 3 gives 2; returns -1 when it is never active.
        /// </summary>
        public int SupportFirstActivationStageIndex(string tag)
        {

            for (int i = 0; i < StagesList.Count; i++)
            {
                if (StagesList[i].isSupportActiveInStage(tag))
                {
                    return i;
                }
            }
            return -1;
        }



        /// <summary>
        /// An index at or past the count returns null instead of throwing.
        /// </summary>
        public StageDx GetStageByIndex(int index)
        {
            if (index < StagesList.Count)
            {
                return StagesList[index];
            }
            else
            {
                return null;
            }
        }

        public StageDx GetStageByTag(string tag)
        {
            foreach (var s in StagesList)
            {
                if (s.Tag == tag)
                {
                    return s;
                }
            }
            return null;

        }

        public FootingsDx GetFooting(string tag)
        {

            foreach (var footing in FootingsList)
            {
                if (footing.Tag == tag)
                {
                    return footing;
                }
            }
            return null;
        }
        /// <summary>
        /// A repeated tag throws DuplicateDefinitionException and the footing list is left
        /// unchanged; borings, soils, graphs and plate types below use the same pattern.
        /// </summary>
        public void AddFooting(FootingsDx footing)
        {
            if (GetFooting(footing.Tag) == null)
            {
                FootingsList.Add(footing);

            }
            else
            {
                DeepExProject.DuplicateDefinitionException eex = new DeepExProject.DuplicateDefinitionException("Duplicate Footing Definition");
                throw eex;
            }
        }
        public bool RemoveFootingByTag(string tag)
        {
            return footingListManager.RemoveItemByTag(FootingsList, tag);
        }

        public int GetFootingIndexByTag(string tag)
        {
            return ListManager.GetTagIndex(FootingsList, tag);
        }



        /// <summary>
        /// Unlike the other Add methods, this checks through the tag index and adds only when the
        /// lookup returns a negative value.
        /// </summary>
        public void AddBuilding(BuildingDx building)
        {
            if (GetBuildingIndexByTag(building.Tag) < 0)
            {
                BuildingsList.Add(building);

            }
            else
            {
                DeepExProject.DuplicateDefinitionException eex = new DeepExProject.DuplicateDefinitionException("Duplicate Building Definition");
                throw eex;
            }
        }
        public bool RemoveBuildingByTag(string tag)
        {
            return buildingListManager.RemoveItemByTag(BuildingsList, tag);
        }

        public int GetBuildingIndexByTag(string tag)
        {
            return ListManager.GetTagIndex(BuildingsList, tag);
        }



        public void AddResultsGraph(GraphDx graph)
        {
            if (GetResultsGraph(graph.Tag) == null)
            {
                ResultGraphsList.Add(graph);

            }
            else
            {
                DeepExProject.DuplicateDefinitionException eex = new DeepExProject.DuplicateDefinitionException("Duplicate Graph Definition");
                throw eex;
            }
        }

        /// <summary>
        /// AddResultsGraph treats a null result from this lookup as meaning the tag is free.
        /// </summary>
        public GraphDx GetResultsGraph(string tag)
        {
            return (GraphDx)ResultGraphsListManager.GetItemByTag(ResultGraphsList, tag);
        }
        public void AddBoring(BoringDx boring)
        {
            if (GetBoringByTag(boring.Tag) == null)
            {
                BoringsList.Add(boring);

            }
            else
            {
                DeepExProject.DuplicateDefinitionException eex = new DeepExProject.DuplicateDefinitionException("Duplicate Boring Definition");
                throw eex;
            }
        }


        public BoringDx GetBoringByTag(string tag)
        {
            foreach (var boring in BoringsList)
            {
                if (boring.Tag == tag)
                {
                    return boring;
                }
            }
            return null;

        }

        public void AddSoil(SoilTypeDx soil)
        {
            if (GetSoilByTag(soil.Tag) == null)
            {
                SoilsList.Add(soil);

            }
            else
            {
                DeepExProject.DuplicateDefinitionException eex = new DeepExProject.DuplicateDefinitionException("Duplicate Soil Definition");
                throw eex;
            }
        }


        public SoilTypeDx GetSoilByTag(string tag)
        {
            foreach (var soil in SoilsList)
            {
                if (soil.Tag == tag)
                {
                    return soil;
                }
            }
            return null;

        }





        /// <summary>
        /// Returns null whenever the list is empty, whatever the index; otherwise the index goes
        /// straight to the list.
        /// </summary>
        public TopoPointCollection GetPoints(int index)
        {
            if (PointCollections.Count == 0)
            {
                return null;
            }
            else
            {
                return PointCollections[index];
            }
        }

        /// <summary>
        /// Copies the name and the three coordinates field by field into a new vertex; being
        /// static, it needs no model instance.
        /// </summary>
        public static sDtmVertexL GetDtmVertexFromTopoPoint(sTopoPoint p)
        {

            sDtmVertexL dtmVertexL = new sDtmVertexL
            {
                Name = p.Name,
                x = p.x,
                y = p.y,
                z = p.z

            };

            return dtmVertexL;
        }

        /// <summary>
        /// A null collection adds nothing; otherwise the points go into the DTM one at a time, in
        /// collection order.
        /// </summary>
        public static void AddPointsToDtm(sDtm dtm, TopoPointCollection points)
        {
            if (points != null)
            {
                foreach (var p in points.Points)
                {
                    dtm.AddPoint(p.Name, p.x, p.y, p.z);
                }
            }

        }

        public TopoPointCollection ActivePoints()
        {
            return GetPoints(ActivePointListIndex);
        }

        /// <summary>
        /// The new empty collection becomes the active one, so later AddTopoPoint calls fill it.
        /// </summary>
        public TopoPointCollection AddTopoPointCollection()
        {
            TopoPointCollection pCol = new TopoPointCollection();
            PointCollections.Add(pCol);
            ActivePointListIndex = PointCollections.Count - 1;
            return pCol;
        }

        public TopoPointCollection AddTopoPointCollection(List<sTopoPoint> points)
        {
            TopoPointCollection pCol = AddTopoPointCollection();
            pCol.AddTopoPoints(points);
            return pCol;
        }

        /// <summary>
        /// Needs at least one collection, because ActivePoints returns null when PointCollections
        /// is empty.
        /// </summary>
        public void AddTopoPoint(sTopoPoint point)
        {
            ActivePoints().AddTopoPoint(point);
        }


        public BearingPlateDX GetBearingPlateType(string tag)
        {
            foreach (var plate in BearingPlateTypeList)
            {
                if (plate.Tag == tag)
                {
                    return plate;
                }
            }
            return null;
        }
        public void AddBearingPlate(BearingPlateDX plate)
        {
            if (GetBearingPlateType(plate.Tag) == null)
            {
                BearingPlateTypeList.Add(plate);

            }
            else
            {
                DeepExProject.DuplicateDefinitionException eex = new DeepExProject.DuplicateDefinitionException("Duplicate Bearing Plate Type Definition");
                throw eex;
            }
        }
        /// <summary>
        /// Only the plate type list changes; supports that name the plate in PlateTypeStartTag or
        /// PlateTypeEndTag are not updated here.
        /// </summary>
        public bool RemoveBearingPlateByTag(string tag)
        {
            return  BearingPlateListManager.RemoveItemByTag(BearingPlateTypeList, tag);
        }

        public int GetBearingPlateTypeIndexByTag(string tag)
        {
            return ListManager.GetTagIndex(BearingPlateTypeList, tag);
        }
    }
}
