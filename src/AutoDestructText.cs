/*
 * After LifeTime seconds, adds point to the shared GL.points once and destroys its object.
 * EffActive stops the award from repeating before the destruction takes effect.
 */
using UnityEngine;

public class AutoDestructText : MonoBehaviour
{
    bool EffActive = true;
    float ctime1;
    public float LifeTime = 1f;
    public int point;


    void Update()
    {
        if (EffActive)
        {
            if (ctime1 < LifeTime)
            {
                ctime1 += Time.deltaTime;
            } else {
                EffActive = false;
                GL.points += point;
                Destroy(gameObject);
            }
        }
    }
}
