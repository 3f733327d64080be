// Stand-in for Coffee's UIEffects (Coffee.UIEffects), which is not to be had here: the effect's factors
// as plain values, with nothing drawn. Only the members that the character module calls.
using UnityEngine;

namespace Coffee.UIEffects
{
    public class UIEffect : MonoBehaviour
    {
        public float effectFactor;
        public float blurFactor;
    }
}
