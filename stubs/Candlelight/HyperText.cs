// Stand-in for Candlelight's HyperText asset: a UI Text (links and styles are not rendered), and its styles asset.
using UnityEngine;

namespace Candlelight.UI
{
    public class HyperText : UnityEngine.UI.Text { }

    public class HyperTextStyles : ScriptableObject
    {
        public Font Font { get; set; }
    }
}
