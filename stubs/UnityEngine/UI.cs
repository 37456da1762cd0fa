// Stand-in for the Unity engine's UI module, which can't be had here, and for the DG.Tweening
// plugin, which AH_UIScene imports but calls nothing from.
namespace UnityEngine.UI {
    public class Image : Behaviour {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class CanvasScaler : Behaviour {
    }
}

namespace DG.Tweening {
    // A namespace needs a type to be seen from another assembly.
    class Placeholder {
    }
}
