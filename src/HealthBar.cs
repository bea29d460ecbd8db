/*
 * Drains health by 50/60 per second for each unit of deadCount, e.g. deadCount 3 drains 2.5 per
 * second and empties 100 in 40 s. deadCount starts at 0, so health holds until something raises
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Image redBar;
    public Image blackBar;

    public float health;
    float maxHealth;


    public float lerpSpeed;
    public float deadCount;
    // Start is called before the first frame update
    void Start()
    {
        deadCount = 0;
        maxHealth = 100;
        health = maxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        health -= 50 * Time.deltaTime * 1f / 60f * deadCount;
        health = Mathf.Clamp(health, 0, maxHealth);
        HandleBars();
        print(deadCount);
    }

    void HandleBars()
    {
        redBar.fillAmount = health / maxHealth;
        // The red bar jumps to the new health at once, while the black bar eases toward it at
        // lerpSpeed, trailing behind each loss.
        blackBar.fillAmount = Mathf.Lerp(blackBar.fillAmount, redBar.fillAmount, Time.deltaTime * lerpSpeed);
    }
}
