using UnityEngine;

/// <summary>
/// Shakes this transform around its resting local position. Stress is capped at 1 and falls back to 0
/// over time, which leaves the transform at rest.
/// </summary>
public class ShakeableTransform : MonoBehaviour
{
    float maxOffset = 0.2f;
    float recoverySpeed = 2f;
    float stress;
    Vector3 restPosition;

    // Start is called before the first frame update
    void Start()
    {
        restPosition = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (stress > 0)
        {
            stress = Mathf.Clamp(stress - recoverySpeed * Time.deltaTime, 0, 1);
            // The offset shrinks with the stress, so the last frame puts the transform back at rest.
            transform.localPosition = restPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * maxOffset * stress;
        }
    }

    public void InduceStress(float stress)
    {
        this.stress = Mathf.Clamp(this.stress + stress, 0, 1);
    }
}
