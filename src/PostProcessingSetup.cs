/*
 * Swaps the post-processing profile on this object's PostProcessingBehaviour among four
 * inspector-assigned profiles: a base and an alternate, each with a blur variant. Start must run
 * before any setter, because every setter writes through the behaviour cached there.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class PostProcessingSetup : MonoBehaviour
{
        public PostProcessingProfile baseProfile;
        public PostProcessingProfile baseProfileWblur;
        public PostProcessingProfile altProfile;
        public PostProcessingProfile altProfileWblur;
        PostProcessingBehaviour ppBehaviour;
 
        // Start is called before the first frame update
        private void Start() {
                 // The behaviour is looked up only on this same GameObject.
                 ppBehaviour = GetComponent<PostProcessingBehaviour>();
        }
 
        public void setPPtoBase() {
                 ppBehaviour.profile = baseProfile;
        }

        public void setPPtoBaseWblur() {
                ppBehaviour.profile = baseProfileWblur;
        }
        public void setPPtoAlt() {
                 ppBehaviour.profile = altProfile;
        }

        public void setPPtoAltWblur() {
                ppBehaviour.profile = altProfileWblur;
        }
}
