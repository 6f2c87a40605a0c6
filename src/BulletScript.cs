using UnityEngine;

/// <summary>
/// On the bullet prefab, beside its Rigidbody. GunController gives it its velocity.
/// </summary>
public class BulletScript : MonoBehaviour
{
    public int damage;

    void OnCollisionEnter(Collision collision)
    {
        // As in Unity, collision.gameObject is the object of the Rigidbody hit, which for a car is
        // the one holding its CarController.
        CarController car = collision.gameObject.GetComponent<CarController>();
        if (car != null)
        {
            car.ApplyDamage(damage);
        }

        Destroy(gameObject);
    }
}
