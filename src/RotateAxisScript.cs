using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Spins its object around one chosen axis at a speed picked at random when the object starts.
/// </summary>
[Serializable]
public class RotateAxisScript : MonoBehaviour
{
    //Achse, um die das GameObject rotiert
    public achse my_achse;

    //Rotationsgeschwindigkeit - wird zufaellig berechnet
    private float speed;

    public virtual void Start()
    {
        // The speed is in degrees per second, between 10 and 50, and stays fixed for the object's
        // lifetime.
        speed = UnityEngine.Random.Range(10f, 50f);
    }

    //In jedem Frame wird je nach ausgewaehlter Achse um ein kleines Stueck
    //gedreht.
    public virtual void Update()
    {
        // If the axis value is none of x, y or z, the object does not rotate.
        if (my_achse == achse.x)
            transform.Rotate(speed * UnityEngine.Time.deltaTime, 0.0f, 0.0f);
        else if (my_achse == achse.y)
            transform.Rotate(0.0f, speed * UnityEngine.Time.deltaTime, 0.0f);
        else if (my_achse == achse.z)
            transform.Rotate(0.0f, 0.0f, speed * UnityEngine.Time.deltaTime);
    }
}
