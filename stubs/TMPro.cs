// Stand-in for the TextMeshPro asset (TMPro): a text that keeps what it would show.
namespace TMPro {
    public class TextMeshProUGUI : UnityEngine.Behaviour { public string text; }
}
