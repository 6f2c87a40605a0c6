/*
 * Plays a car's engine, tire and impact sounds based on how its rigidbody moves. Start waits a
 * random delay and then runs the engine-start clip once; when that clip's length has passed, the
 * engine switches to the looping acceleration clip. Until then, Update only refreshes the local
 * velocity. After that, CheckState runs every frame: it turns the drift loop on the Wheels source
 * on or off and sets the engine pitch. Hit and explosion sounds share the Car source, so a new one
 * cuts off whichever is playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarSoundsController : MonoBehaviour {

	private enum State
	{
		None,
		Start,
		Idle,
		Accelerating,
		StableMaxSpeed,
		Deceleration,
		Brake,
		Drift,
		BackDrive,
	}

	private enum EngineState
	{
		None,
		Start,
		Accelerating,
		BackDrive,
	}

	public CarSoundFamily soundFamily;

	private State state = State.Start;
	private EngineState engineState = EngineState.None;

	public AudioSource Engine;
	public AudioSource Car;
	public AudioSource Wheels;


	private CarController car;

	private Vector3 localVelosity;
	private Vector3 normalizedLocalVelosity;

	public float distance = 50;

	/// <summary>
	/// The car reference is assigned before the yield, so Update can use it on the first frame. The
	/// random 0.25–0.9 s wait means cars created together do not start their engine clips in
	/// unison.
	/// </summary>
	IEnumerator Start() {
		car = GetComponent<CarController>();

		yield return new WaitForSeconds(UnityEngine.Random.Range(0.25f, 0.9f));

		StartCoroutine(OnEngineStart());

		Engine.maxDistance = distance;
	}

	void Update() {

		// The velocity is in the car's own frame, so x is sideways slip and z is forward speed.
		localVelosity = transform.InverseTransformDirection(car.CarRigidbody.velocity);
		normalizedLocalVelosity = localVelosity.normalized; 

		if(engineState != EngineState.Start) {
			CheckState();
		}

	}

	void CheckState() {

		bool tilted = Vector3.Angle(car.transform.up, Vector3.up) > 20;

		// Sideways motion above 25% of velocity at more than 10 units/s while grounded starts the
		// drift sound, unless the car is tilted.
		if(Mathf.Abs(normalizedLocalVelosity.x) > 0.25f && localVelosity.sqrMagnitude > 10*10 && car.isGrounded()) {
			if(state != State.Drift && !tilted) {
				state = State.Drift;
				OnDriftStart();
			}
		}
		else if(car.currentMotorTorque > 0 && localVelosity.sqrMagnitude < 40) {
			if(state != State.Drift && !tilted) {
				state = State.Drift;
				OnDriftStart();
			}
		}
		else {
			if(state == State.Drift) {
				state = State.None;
				OnDriftExit();
			}
		}
		// This runs after the branches above, so tilting past 20 degrees ends a drift that is
		// already playing even while the slide goes on.
		if(state == State.Drift && tilted) {
			state = State.None;
			OnDriftExit();
		}

		// Pitch rises with the square of speed: at half of maxSpeed it is 1 + 0.25 = 1.25, and at
		// full maxSpeed it is 2.
		Engine.pitch = 1 + localVelosity.sqrMagnitude/(car.maxSpeed*car.maxSpeed);
	}

	IEnumerator OnEngineStart() {

		// While engineState is Start, Update skips CheckState, so neither drift nor pitch changes
		// interrupt the start clip.
		engineState = EngineState.Start;
		Engine.clip = AudioContainer.instance.GetAudioClip(soundFamily, SoundID.EngineStart, 0);
		Engine.loop = false;
		Engine.Play();

		yield return new WaitForSeconds(Engine.clip.length);
		engineState = EngineState.Accelerating;
		OnEngineAccelerationStart();

	}

	void OnEngineAccelerationStart() {

		Engine.clip = AudioContainer.instance.GetAudioClip(soundFamily, SoundID.Acceleration, 0);
		Engine.loop = true;
		Engine.Play();
	}

	void OnEngineIdle() {
		Engine.clip = AudioContainer.instance.GetAudioClip(soundFamily, SoundID.EngineIdle, 0);
		Engine.loop = true;
		Engine.Play();
	}

	void OnDriftStart() {
		Wheels.clip = AudioContainer.instance.GetAudioClip(soundFamily, SoundID.Drift, 0);
		Wheels.loop = true;
		Wheels.Play();

		car.OnDriftStart();
	}

	void OnDriftExit() {
		Wheels.Stop();
		car.OnDriftExit();
	}

	void OnStableMaxSpeed() {
		Engine.clip = AudioContainer.instance.GetAudioClip(soundFamily, SoundID.StableMaxSpeed, 0);
		Engine.loop = true;
		Engine.Play();
	}

	void OnBrake() {
	}

	public void PlayHitSound(int hitPower) {
		// hitPower is passed as the clip index, so it selects which hit variant of the sound
		// family plays.
		Car.clip = AudioContainer.instance.GetAudioClip(soundFamily, SoundID.Hit, hitPower);
		Car.loop = false;
		Car.Play();
	}

	public void PlayExplosionSound() {
		Car.clip = AudioContainer.instance.GetAudioClip(soundFamily, SoundID.Explosion, 0);
		Car.loop = false;
		Car.Play();
	}

}
