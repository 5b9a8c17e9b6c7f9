/*
 * Moves a 3D cursor with the mouse every frame and publishes its position to VRInputModule. It
 * forwards trigger enter and exit events, and a left click while it touches a collider.
 */
namespace UnityEngine.UI.Extensions
{
	[AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour
    {

        public float xSens;
        public float ySens;

        Collider currentCollider;

        void Update()
        {
            Vector3 newPosition = new Vector3();

            // Screen pixels are scaled by the sensitivities, and y is also shifted down by 1:
            // mouse y 200 with ySens 0.01 gives 1.
            newPosition.x = Input.mousePosition.x * xSens;
            newPosition.y = Input.mousePosition.y * ySens - 1f;
            // Keeps the current z, so the cursor stays in its own depth plane.
            newPosition.z = transform.position.z;

            transform.position = newPosition;

            VRInputModule.cursorPosition = transform.position;

            // Unity's bool conversion is false once the collider is null or destroyed, so a click
            // submits only while something is touched.
            if (Input.GetMouseButtonDown(0) && currentCollider)
            {
                VRInputModule.PointerSubmit(currentCollider.gameObject);
            }

        }
        private  void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter(other.gameObject);
            // Only the most recently entered collider is kept.
            currentCollider = other;
        }

        private void OnTriggerExit(Collider other)
        {
            VRInputModule.PointerExit(other.gameObject);
            currentCollider = null;
        }

    } 
} 
