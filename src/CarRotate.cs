/*
 * Spins the object about its local up axis at rotate_Speed degrees per second.
 */
using UnityEngine;

public class CarRotate : MonoBehaviour
{
     public float rotate_Speed;

     void Update()
     {
           transform.Rotate(Vector2.up * rotate_Speed * Time.deltaTime);
     }
}
