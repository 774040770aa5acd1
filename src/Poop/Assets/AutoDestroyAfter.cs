using UnityEngine;

/// <summary>
/// Counts scaled time, so the countdown pauses while Time.timeScale is 0.
/// </summary>
public class AutoDestroyAfter : MonoBehaviour
{

    private float _timer = 0.0f;

    public float Duration = 1.0f;

// Update is called once per frame
void Update()
    {
        _timer += Time.deltaTime;
        if (_timer > Duration)
            Destroy(this.gameObject);
    }
}
