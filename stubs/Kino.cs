// Stand-in for the Kino glitch effects (Kino): nothing is rendered, the effects keep their settings.
namespace Kino {
    public class AnalogGlitch : UnityEngine.MonoBehaviour { public float scanLineJitter; }
    public class DigitalGlitch : UnityEngine.MonoBehaviour { public float intensity; }
}
