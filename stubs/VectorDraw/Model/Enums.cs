// Stand-in for VectorDraw's enums and constants: written from what SelbeNo.VDraw calls; not the vendor's code.
// Where the callers spell one value in several ways, every spelling is kept with the same meaning.
using System;

namespace VectorDraw.Professional.Constants
{
    /// <summary>Line weight in hundredths of a millimetre.</summary>
    public enum VdConstLineWeight
    {
        ByLayer = -1, Default = -3,
        vdLineWeight005 = 5, vdLw30 = 30,
        LW_50 = 50, LW_050 = 50, vdLineWeight050 = 50, vdLw50 = 50, LW_100 = 100,
    }
    public enum VdConstHorJust { vdTextHorLeft, vdTextHorCenter, vdTextHorRight, vdTextHorMid }
    public enum VdConstVerJust { vdTextVerBaseLine, vdTextVerBottom, vdTextVerCen, vdTextVerTop }
    public enum VdConstDimType { vdDimAligned, vdDimRotated }
    public enum VdConstSplineFlag { SFlagNONE }
}

namespace VectorDraw.Render
{
    /// <summary>How a click picks entities: GroupPreferred/SolidEntities/Auto pick the whole insert, One/PickEntity the single figure.</summary>
    public enum PickEntityMode { Auto, One, PickEntity, GroupPreferred, SolidEntities }
}

namespace VectorDraw.Professional.vdObjects
{
    [Flags]
    public enum OsnapMode
    {
        NONE = 0, None = 0,
        END = 1, Endpoint = 1, INTERS = 8, Vertex = 32,
    }
    /// <summary>Result of a user action; Success, On and UserInput all mean "the user gave the input".</summary>
    public enum StatusCode { Success = 0, On = 0, UserInput = 0, Failed = 1, Canceled = 2 }
    public enum SelectingMode { CrossingBox, WindowBox }
    public enum BooleanOperation { Union }
    public static class LUnits
    {
        public enum LUnitType { luWindowsDesktop = 1 }
        public enum LZeroSuppression { IncludeZeroFeetAndZeroInches = 1 }
    }
    public static class grTextStyle
    {
        public enum VdConstCodePage { UNDEFINED = 0, ANSI_936 = 936 }
    }
}
