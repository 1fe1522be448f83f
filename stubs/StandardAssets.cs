// Stand-in for Unity's Standard Assets (not the real ones): the character keeps its last move;
// the input manager answers from the engine's Input, "Jump" being the Space key.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public Vector3 move;
        public bool crouch, jump;

        public void Move(Vector3 move, bool crouch, bool jump)
        {
            this.move = move;
            this.crouch = crouch;
            this.jump = jump;
        }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Input.GetAxis(name);
        public static bool GetButtonDown(string name) => name == "Jump" && Input.GetKeyDown(KeyCode.Space);
    }
}
