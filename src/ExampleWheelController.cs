using UnityEngine;

// This example shows a very simple wheel behaviour that accelerates
// when the up/down arrow key is pressed.
// Input is handled in here (the Input class is used directly) and forces
// are applied to make the wheel spin. This includes motion vectors that
// are provided to motion vector shader.
//
// We showcase motion vector shaders on the wheels of this car. Motion vector shaders
// allow the wheels to blur when turning without creating rainbows when there is rapid motion.
// In order to use this type of shaders we need to write angular velocity in the _MotionAmount property
// of the shader over scripts.

public class ExampleWheelController : MonoBehaviour {
    public float acceleration;
    public Renderer motionVectorRenderer;
    
    private Rigidbody m_Rigidbody;

    private void Start() {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raised so the wheel can spin fast. Divided by 100 below, this cap maps to -1..1 before
        // clamping.
        m_Rigidbody.maxAngularVelocity = 100.0f;
    }

    private void Update() {
        // Add torque for acceleration when input is detected.
        if(Input.GetKey(KeyCode.UpArrow)) // Up Arrow
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if(Input.GetKey(KeyCode.DownArrow)) // Down Arrow
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // Write angular velocity in Motion Vector shader property for blurring.
        float angularVelocity = -m_Rigidbody.angularVelocity.x / 100;
        if (motionVectorRenderer) {
            // Reading .material gives this renderer its own material instance, so other renderers
            // keep their value.
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(angularVelocity, -0.25f, 0.25f));
        }
    }

    /// <summary>
    /// Property ID is looked up once, avoiding a string lookup every frame.
    /// </summary>
    static class Uniforms {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
