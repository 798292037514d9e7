// Stand-in for the Fungus asset's flowchart (Fungus): it keeps its boolean variables.
using System.Collections.Generic;

namespace Fungus {
    public class Flowchart : UnityEngine.MonoBehaviour {
        readonly Dictionary<string, bool> booleans = new Dictionary<string, bool>();
        public void SetBooleanVariable(string key, bool value) { booleans[key] = value; }
        public bool GetBooleanVariable(string key) { return booleans.TryGetValue(key, out bool value) && value; }
    }
}
