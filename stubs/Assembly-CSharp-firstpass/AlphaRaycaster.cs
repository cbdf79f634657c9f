// Replacement of the AlphaRaycaster Unity script: a GraphicRaycaster with its SelectiveMode switch.
namespace UnityEngine.UI
{
    /// <summary>
    /// Raycaster that AlphaCheck puts on the canvas. SelectiveMode means only objects carrying
    /// AlphaCheck get the alpha test; pointer hits themselves are left to GraphicRaycaster.
    /// </summary>
    public class AlphaRaycaster : GraphicRaycaster
    {
        public bool SelectiveMode;
    }
}
