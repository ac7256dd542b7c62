// Stand-in for the Standard Assets third-person character: the flying flag alone.
namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : UnityEngine.MonoBehaviour
    {
        public bool canFly;
    }
}
