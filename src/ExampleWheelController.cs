/*
 * Spins a Rigidbody about its local x axis from the up and down arrow keys, and passes its spin
 * rate to a shader property as a clamped motion amount.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        // Engine force
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // Forward
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0, 0), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            // Reverse
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // Motion blur amount
        float motionAmount = -m_Rigidbody.angularVelocity.x / 100f;

        // The material value is -angularVelocity.x / 100 clamped to ±0.25, so a spin of -40 rad/s
        // gives 0.4, which is stored as 0.25.
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
    }
}
