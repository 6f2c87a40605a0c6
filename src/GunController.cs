/*
 * Fires a bullet from the local player's car when B is pressed, at most once per second, and
 * pushes the car backward as recoil.
 */
using UnityEngine;

public class GunController : MonoBehaviour
{
	public GameObject BulletPrefab;
	CarController carController;

	public Transform bulletStartPos;

	public AudioSource shootSound;
	public AudioSource explosionSound;

	float lastShootTime;

	void Start()
	{
		carController = GetComponent<CarController>();
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.B)) {
			Shoot();
		}
	}

	public void Shoot()
	{
		if(carController.isMySelf) {
			// lastShootTime starts at 0, so no shot fires during the first second of play.
			if(Time.time - lastShootTime < 1) {
				return;
			}

			lastShootTime = Time.time;

			var instantiatedBullet = Instantiate(BulletPrefab, bulletStartPos.position, Quaternion.identity) as GameObject;
			var bulletScript = instantiatedBullet.GetComponent<BulletScript>();
			// The bullet leaves along the muzzle's forward axis at 160 units/s. An impulse of 3500
			// then pushes the car opposite to its own forward direction.
			bulletScript.GetComponent<Rigidbody>().velocity = bulletStartPos.forward * 160f;

			carController.CarRigidbody.AddForce(-carController.transform.forward * 3500, ForceMode.Impulse);

			PlayShootSound();
		}
	}

	void PlayShootSound() {
		shootSound.Play();
	}
}
