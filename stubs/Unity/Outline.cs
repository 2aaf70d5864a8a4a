// Stand-in for the cakeslice outline effect (cakeslice.Outline): the component that marks a renderer's object
// as outlined while it is enabled; it keeps its values and draws nothing.
namespace cakeslice
{
    public class Outline : UnityEngine.MonoBehaviour
    {
        public int color;
    }
}
