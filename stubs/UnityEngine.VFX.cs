// Stand-in for the Visual Effect Graph (UnityEngine.VFX): a visual effect only keeps the values set on it.
namespace UnityEngine.VFX
{
    using System.Collections.Generic;

    public class VisualEffect : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetBool(string p_name, bool p_b)
        {
            _bools[p_name] = p_b;
        }

        public bool GetBool(string p_name)
        {
            return _bools.TryGetValue(p_name, out bool value) && value;
        }
    }
}
