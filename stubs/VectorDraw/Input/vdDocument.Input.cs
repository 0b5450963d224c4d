// Stand-in for VectorDraw's document access to user input and commands: written from what SelbeNo.VDraw calls; not the vendor's code.
using Newtonsoft.Json;

namespace VectorDraw.Professional.vdObjects
{
    public partial class vdDocument
    {
        vdCommandAction commandAction;
        ActionUtility actionUtility;

        [JsonIgnore] public vdCommandAction CommandAction => commandAction ?? (commandAction = new vdCommandAction(this));
        [JsonIgnore] public ActionUtility ActionUtility => actionUtility ?? (actionUtility = new ActionUtility(this));
    }
}
