/*
 * Groups integer codes into nested static classes, one per category, so that fields stored
 * elsewhere as plain ints, such as the Style and Direction defaults of GraphAxisDx, can be set and
 * compared by name. The codes are const ints rather than enums. The compiler therefore does not
 * stop a value from one category being assigned where another is expected, nor a number that
 * belongs to no category. Numbers repeat across categories with different meanings, so a stored
 * code only makes sense together with the category it came from. Any integer already written out
 * under an old number would be read as a different item if that constant were renumbered.
 */
namespace DeepExLink
{
    /// <summary>
    /// types used in AppDataDx serialization
    /// </summary>
    public static class dxTypes
    {
        /// <summary>
        /// Runs 0 to 2 from LEFT, whereas braceLinePositioning runs -1 to 1. Mixing the two shifts
        /// a side by one, so positioning.LEFT (0) read as a brace line position means CENTER.
        /// </summary>
        public static class positioning
        {
            public const int LEFT = 0;
            public const int MIDDLE = 1;
            public const int RIGHT = 2;
        }

        public static class units
        {
            /// <summary>
            /// Starts at 1, so an int left at its default 0 matches neither unit system and must be
            /// set explicitly.
            /// </summary>
            public const int ENGLISH = 1;
            public const int METRIC = 2;
        }

        public static class jointType
        {
            public const int JOINTTYPE_SINGLEPINONFLANGE = 0;
            public const int JOINTTYPE_SINGLEPINONMAINAXIS = 1;
            public const int JOINTTYPE_DOUBLEPINEXTERNAL = 2;
            public const int JOINTTYPE_EXTERNALSINGLEPIN = 3;
            public const int JOINTTYPE_EXTERNALPIN_TO_MAIN = 4;
        }

        public static class surface
        {
            public const int EXTRUDED = 0;
            public const int FULL = 1;
        }

        public static class component
        {
            public const int BEAM = 0;
            public const int CONCRETE = 1;
            public const int REBAR = 2;
            public const int LAGGING = 3;
            public const int SHEET = 4;
            public const int ANCHORING_NODE = 5;
        }

        public static class shapes
        {
            /// <summary>
            /// NULL = -1 lies below the real shapes, which run 0 to 6, so it cannot be confused
            /// with RECTANGLE at 0.
            /// </summary>
            public const int NULL = -1;
            public const int RECTANGLE = 0; //hollow
            /// <summary>
            /// The same names carry different numbers in beam: HBEAM is 1 here but 0 there, LBEAM
            /// is 5 against 7, and CYLINDER is 6 against 5. A shape code and a beam code therefore
            /// cannot be converted by equal value.
            /// </summary>
            public const int HBEAM = 1;
            public const int PIPE_RECTANGLE = 2;
            public const int PIPE_CYLINDER = 3;
            public const int SINGLE_CHANNEL = 4;
            public const int LBEAM = 5;
            public const int CYLINDER = 6; //Solid
            public const int TEST = 1001;
            public const int TEST2 = 1002;
        }

        public static class support
        {
            public const int TIEBACK = 0;
            public const int STRUT = 1;
            public const int RAKER = 2;
            public const int SLAB = 3;
            public const int FIXED = 4;
            public const int SPRING = 5;
            public const int WALE = 6;
        }

        public static class soilType
        {
            public const int SAND = 0;
            public const int CLAY = 1;
            public const int SILT = 2;
            public const int GRAVEL = 3;
            public const int IGM = 4;
            public const int ROCK = 5;
        }

        public static class surfaceCategory
        {
            public const int GROUND = 0;
            public const int WATER = 1;
            public const int EXCAVATION = 2;
            public const int SOILLAYER = 3;
        }

        public static class piletype
        {
            public const int REINFORCED_CONCRETE = 0;
            public const int STEEL_I_BEAM = 1;
            public const int STEEL_PIPE = 2;
            public const int STEEL_DOUBLE_CHANNELS = 3;
            public const int CHANNELS = 4;
            public const int PLAIN_CONCRETE_OR_MIX = 5;
        }

        /// <summary>
        /// Wall types
        /// </summary>
        public static class wall
        {
            /// <summary>
            /// Wall types use 0 to 9 with no gaps. SOLDIERPILE is 0, which is also what an unset
            /// int reads as.
            /// </summary>
            public const int SOLDIERPILE=0;
            public const int SHEETPILE = 1;
            public const int SECANTPILE = 2;
            public const int TANGENT = 3;
            public const int DIAPHRAGM = 4;
            public const int SPTC = 5;
            public const int CUSTOM = 6;
            public const int RT = 7;
            public const int COMBINED = 8;
            public const int BOXPILE = 9;

        }
        

        public static class secondaryWall
        {
            /// <summary>
            /// Only one code, DEFAULT, equal to 0, so it matches an int left at its default.
            /// </summary>
            public const int DEFAULT=0;
        }

        public static class wale
        {
            public const int REGULAR = 0;
            public const int HYDRAULIC = 1;
        }

        public static class waleConnection
        {
            public const int FULL_LENGTH = 0;
            public const int ATTATCHED_NEXT = 1;
            public const int DIAGONAL = 2;    //corners only
            public const int EXTENDED = 3;  //corners only
        }

        public static class waleSection
        {
            public const int STEEL_BEAM=0;
            public const int CONCRETE=1;
            public const int TIMBER=2;
        }

        public static class concreteSection
        {
            public const int RECTANGULAR = 0;
            public const int T_BEAM = 1;
            public const int T_BEAM_REVERSE = 2;
            public const int G_BEAM = 3;
            public const int CIRCULAR = 4;
            /// <summary>
            /// CUSTOM is 5 here, with further sections numbered after it up to 10. Beam uses 8 and
            /// wall uses 6, so a custom test must use its own group's constant.
            /// </summary>
            public const int CUSTOM=5;
            public const int G_BEAM_REVERSE = 6;
            public const int CIRCULAR_HOLLOW = 7;
            public const int OCTAGON = 8;
            public const int STEEL=9;
            public const int TIMBER=10;
        }

        public static class braceLinePositioning
        {
            /// <summary>
            /// Signed, with CENTER at 0 and the sides at -1 and +1, unlike positioning.
            /// </summary>
            public const int LEFT = -1;
            public const int CENTER = 0;
            public const int RIGHT = 1;
        }

        public static class shear
        {
            public const int NONE = 0;
            public const int PARALLEL = 1;
            public const int SPIRAL = 2;
            /// <summary>
            /// SINGLE is 3 in shear but 2 in rebar, so the two cannot be compared by number.
            /// </summary>
            public const int SINGLE = 3; //used in SPTCs
        }

        public static class rebar
        {
            public const int RECTANGLE = 0;
            public const int RADIAL = 1;
            public const int SINGLE = 2; //used in SPTCs
        }

        public static class lagging
        {
            /// <summary>
            /// NO_LAGGING = -1 marks absence while material codes start at 0, so 0 means TIMBER,
            /// not none.
            /// </summary>
            public const int NO_LAGGING = -1;
            public const int TIMBER = 0;
            public const int CONCRETE = 1;
            public const int STEEL = 2;
        }

        public static class beam
        {
            /// <summary>
            /// EMPTY = -1 marks no section; the section codes run 0 to 8.
            /// </summary>
            public const int EMPTY =-1;
            public const int HBEAM = 0;
            public const int PIPE = 1;
            public const int RECTANGLE_HOLLOW = 2;
            public const int CHANNEL_SINGLE = 3;
            public const int HBEAM_ASYMETRIC = 4;
            public const int CYLINDER = 5;
            public const int RECTANGLE_SOLID = 6;
            public const int LBEAM = 7;
            public const int CUSTOM = 8;
        }

        public static class wallItemPosition
        {
            public const int RELATIVE_TO_SEGMENTSTART = 0;
            public const int RELATIVE_TO_SEGMENTEND = 1;
            public const int RELATIVE_TO_ITEM = 2;
            public const int RELATIVE_TO_PREVIOUS = 3;
            public const int RELATIVE_TO_NEXT = 4;
            public const int RELATIVE_TO_OUTSIDE = 5;
            public const int RELATIVE_TO_INSIDE = 6;
            public const int RELATIVE_TO_OVER = 7;
            public const int RELATIVE_TO_BELLOW = 8;
        }

        public static class ConnectionReference
        {
            /// <summary>
            /// FREE is 0, so a default int reads as an unconnected reference; the other values are
            /// named after object kinds.
            /// </summary>
            public const int FREE = 0;
            public const int NODE = 1;
            public const int WALLSEGMENT = 2;
            public const int WALE = 3;
            public const int SUPPORT = 4;
            public const int REFERENCEPOINT = 5;
            public const int BRACELINE = 6;
            public const int WALLITEM = 7;
        }

        public static class buildingType
        {
            public const int CONCRETEFRAME = 0;
            public const int STEELFRAME = 1;
            public const int TIMBER = 2;
        }

        public static class utilitiesSection
        {
            public const int RECTANGULAR = 0;
            public const int CIRCULAR = 1;
            public const int CIRCULAR_HOLLOW = 2;
            /// <summary>
            /// CUSTOM jumps to 9, leaving 3 to 8 unused in this group.
            /// </summary>
            public const int CUSTOM = 9;
        }

        public static class footingTypes
        {
            public const int RECTANGULAR = 0;
            public const int CIRCULAR = 1;
            public const int OCTAGON = 2;
            /// <summary>
            /// CUSTOM jumps to 10, leaving 3 to 9 unused in this group.
            /// </summary>
            public const int CUSTOM = 10;
        }


        public static class graphAxisDirection
        {
            /// <summary>
            /// GraphAxisDx.Direction defaults to X_AXIS (0).
            /// </summary>
            public const int X_AXIS = 0;
            public const int Y_AXIS = 1;
            public const int Z_AXIS = 2;
            public const int STATE_AXIS = 3;
        }

        public static class graphStyle
        {
            /// <summary>
            /// GraphAxisDx.Style defaults to AREA_VERTICAL_FILLED, value 3; the codes run 0 to 7.
            /// </summary>
            public const int AREA = 0;
            public const int AREA_FILLED = 1;
            public const int AREA_VERTICAL = 2;
            public const int AREA_VERTICAL_FILLED = 3;
            public const int AREA_3D = 4;
            public const int SCATTER_PLOT = 5;
            public const int SCATTER_PLOT_3D = 6;
            public const int BAR = 7;
        }

        public static class hydraulicComponent
        {
            public const int MAIN = 0;
            public const int HYDRAULIC_OUT = 1;
            public const int HYDRAULIC_INN = 2;
            public const int TRANSITION = 3;
            public const int JOINT = 4;
            public const int PINOFFSET = 5;
            public const int CONNECTOR = 6;
            public const int PLATE = 7;
        }
    }
}
