// Stand-in for Unity's post-processing stack (UnityEngine.PostProcessing): nothing is rendered,
// the behaviour keeps its profile and whether it is enabled.
namespace UnityEngine.PostProcessing {
    public class PostProcessingProfile : Object { }
    public class PostProcessingBehaviour : MonoBehaviour { public PostProcessingProfile profile; }
}
