// Stand-in for VectorDraw's interactive orbit and walk actions: written from what SelbeNo.VDraw calls; not the vendor's code.
using VectorDraw.Render;

namespace VectorDraw.Professional.vdObjects
{
    public partial class ActionUtility
    {
        // Turns the view with the mouse until a click or Esc, then raises ActionEnd("ActionUserDynamicRot").
        public bool getUserDynamicRotEx(bool keepUserInput) => ViewTracker.Run(doc, false);

        // Moves the view with the keys until Esc.
        public bool getUserWalkThrough(int step, bool keepUserInput) => ViewTracker.Run(doc, true);
    }
}
