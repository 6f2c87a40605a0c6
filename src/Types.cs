/// <summary>
/// Shared game enums for tracks, cars, blending, sounds, cameras, drive layout and race state;
/// their values start at 0 in declared order.
/// </summary>
public enum TrackID{
	Track5,TrackTRN1,Track6,Track2
}
public enum CarID{
	Hermes,Cadillac,RetroCar,VWVan,NissanArmada,Infernus,ChevyCamaro83,Ural,BTR90,BigTruck1
}

public enum BlendMode
{
	Copy,
	Multiply,
	MultiplyDouble,
	Add,
	AddSmoooth,
	Blend
}
public enum CarSoundFamily
{
	Classic,
	Muscle,
	SportsCar,
	Truck
}

public enum SoundID
{
	EngineStart,
	EngineIdle,
	Acceleration,
	StableMaxSpeed,
	Deceleration,
	Drift,
	Brake,
	Explosion,
	Hit
}
public enum CameraType{
	/// <summary>
	/// Count is 4, the number of camera modes before it.
	/// </summary>
	Normal,FarTop,OnHood,InverseLookToHood,Count
}
public enum DriveType{FrontDrive, BackDrive, AllWheelDrive}
public enum GameState
{
	Race,
	Pause,
	Finished
}
