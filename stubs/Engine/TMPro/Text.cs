// Stand-in for TextMesh Pro's font asset and the RTLTMPro right-to-left text components.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject { }
}

namespace RTLTMPro
{
    public class RTLTextMeshPro : MonoBehaviour
    {
        public string text = "";
        public TMPro.TMP_FontAsset font;
        public Material fontMaterial;
        internal override string Shows() => "\"" + text + "\"";
    }

    public class RTLTextMeshPro3D : RTLTextMeshPro { }
}
