/*
 * Drives one race car in a Unity scene and tracks its damage and progress around the track. Start
 * wires the wheel colliders, tuning values, tyre smoke and the swappable body meshes, in that
 * order. FixedUpdate turns input into wheel torque and steering, moves the wheel visuals, caps
 * speed and advances the race timers. Collisions swap body parts for smashed meshes and lower
 * armor until the car is destroyed. Each frame Update finds the nearest waypoint to count laps and
 * builds sortParam, a single number that grows with race progress.
 */
using UnityEngine;
using System;

public class CarController : MonoBehaviour
{
    public enum CarState
    {
        Alive = 0,
        Finished,
        Destroyed
    }

    /// <summary>
    /// Sets the size of carPartsState, CarPartGameObjects and the second dimension of
    /// SmashedCarParts; the part indices used in HandleContact run from 0 to 8.
    /// </summary>
    private const int CarPartsCount = 9;

    public bool isDebugCar;
    public bool isGarageCar = false;
    public int category;
    public string carID;
    [HideInInspector]
    public float sqrMaxSpeed;

    public Sprite Avatar;
    public float upgradePrice;
    public CarSoundsController carAudioController;

    [HideInInspector]
    public float initialArmor;
    // Это моя тачка?
    public bool isMySelf = false;
    //стоимость тачки  
    public int Price = 75000;
    public Transform infoHUD;

    public float armor = 50;
    public float destructionPower = 50f;
    public float maxBrake = 350f;
    public float maxSteeringAngle = 40.0f;
    public float maxMotorTorque = 80f;

    public float maxSpeed = 15f;
    public float acceleraton = 5.7f;

    public DriveType driveType = DriveType.BackDrive;

    // Gameplay vars
    public string playerName = "defPlayerName";

    public string carName = "carname";
    public WheelCollider wheelColliderPrefab;
    public Wheel[] FrontWheels;
    public Wheel[] BackWheels;

    public Transform COM;

    public GameObject Fume;
    public GameObject Fire;
    public GameObject DriftFumePrefab;
    public Transform cameraPoint;
    public Transform cameraLookAtPoint;

    public float wheelOffset;
    public Vector3 carSize;

    private BaseCarControlScript carControls;
    private CarState carState;
    public Rigidbody CarRigidbody;

    [HideInInspector]
    public float currentMotorTorque;

    private MeshFilter[,] SmashedCarParts;
    /// <summary>
    /// Replaced by a fresh array in InitVars, so a value set here in the inspector has no effect
    /// once Start has run.
    /// </summary>
    public byte[] carPartsState = new byte[CarPartsCount];
    public GameObject[] CarPartGameObjects;
    public GameObject ContactPointSphere;

    public GunController gunController;

    public CamFollowSettings BaseCamFollowSettings;

    public RaceInfo raceInfo;

    /// <summary>
    /// Index into the first way's WayPoints. FindPositionParam rewrites it each frame, and lap
    /// counting compares it with prevNearestIndex.
    /// </summary>
    public int nearestWayPointIndex;
    public int localIndexInSector;
    /// <summary>
    /// Race order key built by CalculateSortParem: completed laps times 1000, plus the waypoint
    /// index, plus the fraction of the way to the next waypoint.
    /// </summary>
    public double sortParam;

    private int prevNearestIndex;

    /// <summary>
    /// The colliders take the prefab settings first. InitVars must run before anything that reads
    /// CarRigidbody, raceInfo or sqrMaxSpeed. SetUpSmashedParts hides the smashed bodies before any
    /// collision can use them.
    /// </summary>
    private void Start()
    {
        UpdateParamsOfWheelColliders();
        InitVars();
        SetUpWheels();
        SetUpSmashedParts();
        SetUpCarPartsGameObjects();
    }

    /// <summary>
    /// Takes the first CarPartsCount children of "Body" in hierarchy order as the parts whose
    /// meshes get swapped. Any extra children are ignored, and with fewer children the remaining
    /// slots stay null.
    /// </summary>
    private void SetUpCarPartsGameObjects()
    {
        Transform carBodiesFolder = transform.Find("Body");
        CarPartGameObjects = new GameObject[CarPartsCount];
        int i = 0;
        foreach (Transform part in carBodiesFolder)
        {
            if (i < CarPartsCount)
            {
                CarPartGameObjects[i] = part.gameObject;
            }
            ++i;
        }
    }

    /// <summary>
    /// Copies the suspension and friction settings of wheelColliderPrefab onto every wheel. The
    /// front and back loops are the same, so all wheels end up tuned alike.
    /// </summary>
    private void UpdateParamsOfWheelColliders()
    {
        foreach (Wheel wheel in FrontWheels)
        {
            wheel.collider.suspensionDistance = wheelColliderPrefab.suspensionDistance;
            wheel.collider.suspensionSpring = wheelColliderPrefab.suspensionSpring;

            wheel.collider.forwardFriction = wheelColliderPrefab.forwardFriction;
            wheel.collider.sidewaysFriction = wheelColliderPrefab.sidewaysFriction;
        }

        foreach (Wheel wheel in BackWheels)
        {
            wheel.collider.suspensionDistance = wheelColliderPrefab.suspensionDistance;
            wheel.collider.suspensionSpring = wheelColliderPrefab.suspensionSpring;

            wheel.collider.forwardFriction = wheelColliderPrefab.forwardFriction;
            wheel.collider.sidewaysFriction = wheelColliderPrefab.sidewaysFriction;
        }
    }

    /// <summary>
    /// For each wheel, stores its resting local position and yaw before any update moves it, and
    /// attaches a drift smoke instance at the wheel body's origin.
    /// </summary>
    private void SetUpWheels()
    {
        foreach (Wheel wheel in FrontWheels)
        {
            var go = Instantiate(DriftFumePrefab) as GameObject;

            wheel.wheelStartPos = wheel.WheelBody.localPosition;

            go.transform.SetParent(wheel.WheelBody);
            go.transform.localPosition = Vector3.zero;
            wheel.DriftFume = go.GetComponent<ParticleSystem>();

            wheel.initRotationY = wheel.WheelBody.localEulerAngles.y;
        }

        foreach (Wheel wheel in BackWheels)
        {
            var go = Instantiate(DriftFumePrefab) as GameObject;

            wheel.wheelStartPos = wheel.WheelBody.localPosition;

            go.transform.SetParent(wheel.WheelBody);
            go.transform.localPosition = Vector3.zero;
            wheel.DriftFume = go.GetComponent<ParticleSystem>();

            wheel.initRotationY = wheel.WheelBody.localEulerAngles.y;
        }
    }

    /// <summary>
    /// The player's car has its speed and torque raised by the stored upgrade level for carID. Any
    /// other car drives at 95% of its base top speed, so a bot with 15 gets 14.25, and sqrMaxSpeed
    /// becomes 203.0625.
    /// </summary>
    private void InitVars()
    {
        if (isMySelf)
        {
            maxSpeed = StorageController.instance.ApllyUpgradeToValue(maxSpeed, StorageController.instance.GetCarUpgradedIndex(carID), 1);
            maxMotorTorque = StorageController.instance.ApllyUpgradeToValue(maxMotorTorque, StorageController.instance.GetCarUpgradedIndex(carID), 1);
        }
        else
        {
            maxSpeed *= 0.95f;
        }

        raceInfo = new RaceInfo();

        carPartsState = new byte[CarPartsCount];
        // Only x and z of carSize come from the "Base" box collider under "Colliders"; y keeps its
        // inspector value.
        var collidersParts = transform.FindChild("Colliders");
        carSize.x = collidersParts.Find("Base").GetComponent<BoxCollider>().size.x;
        carSize.z = collidersParts.Find("Base").GetComponent<BoxCollider>().size.z;

        CarRigidbody = GetComponent<Rigidbody>();
        // Captured before any damage, so it is the reference for the 30% smoke threshold and for
        // getNormalizedArmor.
        initialArmor = armor;

        CarRigidbody.centerOfMass = COM.localPosition;

        if (isMySelf)
        {
            playerName = StorageController.instance.PlayerName;
        }

        infoHUD.gameObject.SetActive(true);
        sqrMaxSpeed = maxSpeed * maxSpeed;
    }

    private void SetUpSmashedParts()
    {
        // Количество смятых кузовов
        var carBodiesCount = transform.Find("SmashedCarBodies").childCount;
        // Obtaining array of meshFilters: [cb0p0, cb0p1, ..(NumOfParts)..., cb1p0, ...(CarBodies)...]
        SmashedCarParts = new MeshFilter[carBodiesCount, CarPartsCount];
        // [ [mesh, mesh, ... , mesh], [mesh, mesh, ..., mesh], ... [] ]
        int i = 0;
        int j = 0;
        // Row i of SmashedCarParts is the i-th child of "SmashedCarBodies". SetMeshDeform reads
        // row damageLevelIndex, so at least two smashed bodies are needed for damage levels 0 and
        // 1. Each source body is hidden after its filters are collected.
        foreach (Transform carBody in transform.Find("SmashedCarBodies"))
        {
            j = 0;
            foreach (Transform carPart in carBody)
            {
                if (j < CarPartsCount)
                {
                    SmashedCarParts[i, j] = carPart.gameObject.GetComponent<MeshFilter>();
                }
                ++j;
            }
            carBody.gameObject.SetActive(false);
            ++i;
        }
    }

    private void FixedUpdate()
    {
        // While paused nothing runs here, so steering, wheel visuals and race timers all freeze.
        if (GameController.instance != null && GameController.instance.gameState == GameState.Pause)
        {
            return;
        }
        if (carState != CarState.Destroyed && isMySelf)
        {
            float vertical = 0f;
            float horizontal = 0f;

            // On mobile the two values come from the on-screen controls (index 0 throttle, index 1
            // steering); elsewhere they come from Unity's input axes.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                vertical = GameInputController.instance.carControls.GetValues()[0];
                horizontal = GameInputController.instance.carControls.GetValues()[1];
            }
            else
            {
                vertical = Input.GetAxis("Vertical");
                horizontal = Input.GetAxis("Horizontal");
            }

            CarMove(vertical, horizontal);
        }
        else if (carState == CarState.Destroyed)
        {
            CarMove(0f, 0f);
        }
        else if (isGarageCar)
        {
            CarMove(0f, 0f);
        }

        UpdateWheels();
        LimitRigitbodyParams();

        if (!isDebugCar)
        {
            raceInfo.UpdateTimes();
        }
    }

    // Limiting max Speed
    private void LimitRigitbodyParams()
    {
        // Clamps only the size of the velocity and keeps its direction: with maxSpeed 15, a speed
        // of 20 (square 400 > 225) becomes 15 in the same direction.
        if (CarRigidbody.velocity.sqrMagnitude > sqrMaxSpeed)
        {
            CarRigidbody.velocity = CarRigidbody.velocity.normalized * maxSpeed;
        }
    }

    private void Update()
    {
        FindPositionParam();
    }

    /// <summary>
    /// Called from FixedUpdate, after CarMove has set this step's steer angles, so the visual yaw
    /// matches the collider.
    /// </summary>
    private void UpdateWheels()
    {
        foreach (Wheel wheel in FrontWheels)
        {
            UpdateWheel(wheel);
        }
        foreach (Wheel wheel in BackWheels)
        {
            UpdateWheel(wheel);
        }
    }

    private void UpdateWheel(Wheel wheel)
    {
        WheelHit hit;

        // When grounded, the visual wheel drops by its height above the hit point along the car's
        // up axis, minus the collider radius, so it sits on the ground. When airborne, it hangs
        // wheelOffset below its resting height.
        var wheelBodyPosition = wheel.WheelBody.localPosition;
        if (wheel.collider.GetGroundHit(out hit))
        {
            wheelBodyPosition.y -= Vector3.Dot(wheel.WheelBody.position - hit.point, transform.up) - wheel.collider.radius;
            wheel.isGrounded = true;
        }
        else
        {
            wheelBodyPosition.y = wheel.wheelStartPos.y - wheelOffset;
            wheel.isGrounded = false;
        }

        wheel.WheelBody.localPosition = wheelBodyPosition;
        // rpm * 360 / 60 is degrees per second. At 600 rpm and a 0.02 s step the wheel turns 3600
        // * 0.02 = 72 degrees; Repeat keeps the value in [0, 360).
        wheel.rotation = Mathf.Repeat(wheel.rotation + Time.fixedDeltaTime * wheel.collider.rpm * 360 / 60, 360f);

        wheel.WheelBody.localRotation = Quaternion.Euler(wheel.rotation, wheel.initRotationY + wheel.collider.steerAngle, 0f);

        // A wheel that leaves the ground stops its drift smoke, even if OnDriftExit was never
        // called.
        if (!wheel.isGrounded && wheel.isDrifting)
        {
            wheel.isDrifting = false;
            wheel.EndBurnOut();
        }
    }

    /// <summary>
    /// accel and steer are expected in [-1, 1]; negative accel gives reverse torque rather than
    /// braking. Steering touches only the front wheels: steer -1 with a 40-degree limit gives -40.
    /// </summary>
    public void CarMove(float accel, float steer)
    {
        for (int i = 0; i < FrontWheels.Length; i++)
        {
            FrontWheels[i].collider.steerAngle = steer * maxSteeringAngle;
        }

        currentMotorTorque = 0f;
        // With no throttle a light brake of 10% of maxBrake holds the car, and the motor torque of
        // the previous step is cleared.
        if (accel == 0f)
        {
            foreach (Wheel c in FrontWheels)
            {
                c.collider.brakeTorque = maxBrake * 0.1f;
                c.collider.motorTorque = 0f;
            }
            foreach (Wheel c in BackWheels)
            {
                c.collider.brakeTorque = maxBrake * 0.1f;
                c.collider.motorTorque = 0f;
            }
            currentMotorTorque = 0f;
        }
        else
        {
            foreach (Wheel c in FrontWheels)
            {
                c.collider.brakeTorque = 0f;
                if (driveType == DriveType.AllWheelDrive || driveType == DriveType.FrontDrive)
                {
                    c.collider.motorTorque = accel * maxMotorTorque;
                }
            }
            foreach (Wheel c in BackWheels)
            {
                c.collider.brakeTorque = 0f;
                if (driveType == DriveType.AllWheelDrive || driveType == DriveType.BackDrive)
                {
                    c.collider.motorTorque = accel * maxMotorTorque;
                }
            }
            currentMotorTorque = accel * maxMotorTorque;
        }
    }

    /// <summary>
    /// angle comes from OnCollisionEnter in [0, 360]. The sectors cover that whole range, so
    /// exactly one part is deformed, plus part 8 on a heavy hit in four of the sectors. SetDamage
    /// runs even when damage is 0.
    /// </summary>
    private void HandleContact(Vector3 point, float angle, int damage, int damageLevelIndex)
    {
        if (angle > 325 || angle <= 35) // FRONT
        {
            SetMeshDeform(4, damageLevelIndex);

            if (damageLevelIndex == 1)
            {
                SetMeshDeform(8, damageLevelIndex);
            }
        }
        else if (angle > 35 && angle <= 70) // FRONT_RIGHT
        {
            SetMeshDeform(2, damageLevelIndex);
        }
        else if (angle > 70 && angle <= 110) // RIGHT
        {
            SetMeshDeform(0, damageLevelIndex);

            if (damageLevelIndex == 1)
            {
                SetMeshDeform(8, damageLevelIndex);
            }
        }
        else if (angle > 110 && angle <= 155) // BACK_RIGHT
        {
            SetMeshDeform(1, damageLevelIndex);
        }
        else if (angle > 155 && angle <= 215) // BACK
        {
            SetMeshDeform(3, damageLevelIndex);

            if (damageLevelIndex == 1)
            {
                SetMeshDeform(8, damageLevelIndex);
            }
        }
        else if (angle > 215 && angle <= 250) // BACK_LEFT
        {
            SetMeshDeform(6, damageLevelIndex);
        }
        else if (angle > 250 && angle <= 290) // LEFT
        {
            SetMeshDeform(5, damageLevelIndex);

            if (damageLevelIndex == 1)
            {
                SetMeshDeform(8, damageLevelIndex);
            }
        }
        else if (angle > 290 && angle <= 325) // FRONT_LEFT
        {
            SetMeshDeform(7, damageLevelIndex);
        }

        SetDamage(damage);
    }

    private void SmashNeighbors(byte neighbor1, byte neighbor2)
    {
        if (carPartsState[neighbor1] == 0)
        {
            SetMeshDeform(neighbor1, 1);
        }
        if (carPartsState[neighbor2] == 0)
        {
            SetMeshDeform(neighbor2, 1);
        }
    }

    /// <summary>
    /// A part goes from the intact mesh to level 0 or level 1, or from level 0 to level 1, but
    /// never back. The mesh comes from the smashed body whose row index equals the damage level.
    /// </summary>
    private void SetMeshDeform(int partIndex, int damageLevelIndex)
    {
        // carPartsState holds 0 for an intact part and damageLevelIndex + 1 once smashed. A part
        // that is already as damaged or more keeps its mesh.
        if (carPartsState[partIndex] >= damageLevelIndex + 1)
        {
            return;
        }

        CarPartGameObjects[partIndex].GetComponent<MeshFilter>().mesh = SmashedCarParts[damageLevelIndex, partIndex].mesh;
        carPartsState[partIndex] = (byte)(damageLevelIndex + 1);
    }

    /// <summary>
    /// Once the lap counter passes the race length, as it does on the finishing crossing, the
    /// widget shows the last lap instead.
    /// </summary>
    public void OnLapCompleted()
    {
        // Обновляем циферки в инфо табличке

        PositionInRaceWidget.instance.SetCurrentLap(raceInfo.currentLap > GameController.gameConfigData.CircuitsCountInRace
            ? GameController.gameConfigData.CircuitsCountInRace
            : raceInfo.currentLap);
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Dead cars neither deform, take damage nor play hit sounds.
        if (!IsAlive())
        {
            return;
        }

        float collisionForce = collision.relativeVelocity.magnitude;
        Vector3 contactPoint = Vector3.zero;

        foreach (var contact in collision.contacts)
        {
            contactPoint += contact.point;
        }

        contactPoint /= collision.contacts.Length;

        // Vector3.Angle only returns 0 to 180 from the car's right axis. Contacts behind the car
        // are mirrored to 180 to 360, and HandleContact picks a body part by these sectors.
        float angle = Vector3.Angle(transform.right, contactPoint - transform.position);
        // Moving clockwise [90, 360]
        if (transform.InverseTransformPoint(contactPoint).z < 0)
        {
            angle = 360 - angle;
        }

        int collitionSoundIndex = 0;

        // Impact speed relative to this car's top speed. With maxSpeed 15, a hit at 6 gives 0.4
        // (level 0, sound 0), 9 gives 0.6 (level 0, sound 1) and 13 gives about 0.87 (level 1,
        // sound 2). Below 0.05 (0.75) nothing deforms, but hit sound 0 still plays.
        float speedFactor = collisionForce / maxSpeed;
        if (speedFactor > 0.05f)
        {
            // Damage of car slodered
            int damageLevelIndex = 0;
            if (speedFactor > 0.8f)
            {
                damageLevelIndex = 1;
                collitionSoundIndex = 2;
            }
            else if (speedFactor > 0.45f)
            {
                collitionSoundIndex = 1;
            }

            int damage = 0;
            // Armor is lost only on hits with objects tagged "Car"; walls deform the body without
            // damage. At impact 13 the player loses (int)2.34 = 2 and a bot loses (int)1.3 = 1.
            if (collision.gameObject.CompareTag("Car"))
            {
                damage = (int)(collisionForce * (isMySelf ? 0.18f : 0.1f));
                if (isMySelf && StorageController.instance.IsVibroAllowed == 1)
                {
                    Handheld.Vibrate();
                }
            }
            HandleContact(contactPoint, angle, damage, damageLevelIndex);
        }

        carAudioController.PlayHitSound(collitionSoundIndex);
    }

    /// <summary>
    /// Also reached through ApplyDamage. With initialArmor 50, smoke starts at 15 or less. The
    /// first drop to 0 or below sets Destroyed and the guard above stops any later effects; only
    /// the player's car reports to GameController.
    /// </summary>
    private void SetDamage(int damage)
    {
        if (carState == CarState.Destroyed)
        {
            return;
        }
        armor -= damage;
        if (armor <= initialArmor * 0.3f && armor > 0)
        {
            Fume.SetActive(true);
        }
        else if (armor <= 0)
        {
            armor = 0f;

            carState = CarState.Destroyed;

            Fume.SetActive(false);
            Fire.SetActive(true);

            CarMove(0f, 0f);

            if (isMySelf)
            {
                GameController.instance.OnCarDestroyed();
            }

            carAudioController.PlayExplosionSound();
        }
    }

    public bool IsAlive()
    {
        // Reads armor rather than carState; SetDamage and the Armor setter change the two
        // together.
        return armor > 0;
    }

    public float Armor
    {
        get
        {
            return armor;
        }
        // This setter repeats the SetDamage rules but does not notify GameController or play the
        // explosion.
        set
        {
            armor = value;

            if (armor <= initialArmor * 0.3f && armor > 0)
            {
                Fume.SetActive(true);
            }
            else if (armor <= 0)
            {
                armor = 0f;

                carState = CarState.Destroyed;

                Fume.SetActive(false);
                Fire.SetActive(true);

                CarMove(0f, 0f);
            }
        }
    }

    public Vector3 getPosition()
    {
        return transform.position;
    }

    public float GetSqrSpeed()
    {
        return GetComponent<Rigidbody>().velocity.sqrMagnitude;
    }

    public float getNormalizedArmor()
    {
        // Fraction of armor lost: 0 when intact, 1 when destroyed. With 50 initial and 35 left it
        // gives 0.3.
        return (initialArmor - armor) / initialArmor;
    }

    private void FindPositionParam()
    {
        // Runs every frame from Update. Debug cars and dead cars keep their last index and
        // sortParam.
        if (isDebugCar || !IsAlive())
        {
            return;
        }

        float currentWayPointDistance = 9e6f;
        float distance;

        prevNearestIndex = nearestWayPointIndex;
        nearestWayPointIndex = 0;

        int pointIndex;
        // Only waypoints that the car is in front of, in each waypoint's local frame, are
        // considered, and the closest one wins. If none qualifies, the index stays 0.
        for (pointIndex = 0; pointIndex < WaypointsContainer.instance.Ways[0].WayPoints.Count; pointIndex++)
        {
            var point = WaypointsContainer.instance.Ways[0].WayPoints[pointIndex];

            var point_coord = point.transform.InverseTransformPoint(transform.position);
            if (point_coord.z > 0)
            {
                distance = point_coord.sqrMagnitude;
                if (distance < currentWayPointDistance)
                {
                    currentWayPointDistance = distance;
                    nearestWayPointIndex = pointIndex;
                }
            }
        }

        // A jump from the last waypoint to 0 is a forward crossing of the start. With 3 circuits,
        // OnRaceCompleted fires on the crossing that makes currentLap 4, as long as the car still
        // has armor.
        if (nearestWayPointIndex == 0 && prevNearestIndex == WaypointsContainer.instance.Ways[0].WayPoints.Count - 1)
        {
            raceInfo.OnLapCompleted(true);

            if (isMySelf)
            {
                if (raceInfo.currentLap > GameController.gameConfigData.CircuitsCountInRace && armor > 0)
                {
                    GameController.instance.OnRaceCompleted();
                }

                OnLapCompleted();
            }
        }
        else if (nearestWayPointIndex == WaypointsContainer.instance.Ways[0].WayPoints.Count - 1 && prevNearestIndex == 0)
        {
            raceInfo.OnLapCompleted(false);
        }

        CalculateSortParem();
    }

    private void CalculateSortParem()
    {
        // After the last waypoint the segment wraps to waypoint 0.
        int nextPointIndex = nearestWayPointIndex + 1;
        if (nextPointIndex > WaypointsContainer.instance.Ways[0].WayPoints.Count - 1)
        {
            nextPointIndex = 0;
        }

        float distance = (WaypointsContainer.instance.Ways[0].WayPoints[nextPointIndex].transform.position -
            WaypointsContainer.instance.Ways[0].WayPoints[nearestWayPointIndex].transform.position).sqrMagnitude;

        var vectorBetweenPoints = WaypointsContainer.instance.Ways[0].WayPoints[nextPointIndex].transform.position -
            WaypointsContainer.instance.Ways[0].WayPoints[nearestWayPointIndex].transform.position;
        var projVector = Vector3.Project(transform.position - WaypointsContainer.instance.Ways[0].WayPoints[nearestWayPointIndex].transform.position,
            vectorBetweenPoints);

        // The fraction is a ratio of squared lengths, so it still runs from 0 to 1 in the same
        // order. Lap 2, index 5, halfway along gives 2000 + 5 + 0.25 = 2005.25. The 1000 factor
        // keeps laps first while a way has fewer than 1000 points.
        sortParam = raceInfo.currentLap * 1000 + nearestWayPointIndex + (projVector.sqrMagnitude / distance);
    }

    /// <summary>
    /// Only the driven wheels smoke, while OnDriftExit stops smoke on every wheel whatever the
    /// drive type.
    /// </summary>
    public void OnDriftStart()
    {
        if (driveType == DriveType.FrontDrive || driveType == DriveType.AllWheelDrive)
        {
            foreach (Wheel wheel in FrontWheels)
            {
                wheel.StartBurnOut();
            }
        }
        if (driveType == DriveType.BackDrive || driveType == DriveType.AllWheelDrive)
        {
            foreach (Wheel wheel in BackWheels)
            {
                wheel.StartBurnOut();
            }
        }
    }

    public void OnDriftExit()
    {
        foreach (Wheel wheel in FrontWheels)
        {
            wheel.EndBurnOut();
        }
        foreach (Wheel wheel in BackWheels)
        {
            wheel.EndBurnOut();
        }
    }

    /// <summary>
    /// Only the back wheels are checked; with no back wheels it returns true.
    /// </summary>
    public bool isGrounded()
    {
        foreach (Wheel wheel in BackWheels)
        {
            if (!wheel.isGrounded)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Public entry for damage from outside collisions, under the same armor and destruction rules
    /// as SetDamage.
    /// </summary>
    public void ApplyDamage(int dmg)
    {
        SetDamage(dmg);
    }

    /// <summary>
    /// Per-car lap counter and timers, advanced by FindPositionParam and by FixedUpdate through
    /// UpdateTimes.
    /// </summary>
    public class RaceInfo
    {
        public int rewardMoney = 0;
        public int currentPositionInRace = 0;
        public int currentLap = 0;
        public float currentLapTime = 0;
        public float raceTime = 0;

        private float[] lapTimes;

        public void OnLapCompleted(bool dir)
        {
            if (dir)
            {
                if (lapTimes == null)
                {
                    // The array is created on the first forward crossing. Until then BestLapTime
                    // returns 0.
                    lapTimes = new float[GameController.gameConfigData.CircuitsCountInRace];
                }

                currentLap++;

                // The time of lap N is stored when lap N+1 starts, or at the finish for the last lap,
                // so the index is currentLap - 2. The zero check keeps a lap that is driven again
                // after a backward crossing from overwriting its first recorded time.
                if (currentLap > 1 && currentLap <= GameController.gameConfigData.CircuitsCountInRace + 1 && lapTimes[currentLap - 2] == 0)
                {
                    lapTimes[currentLap - 2] = currentLapTime;
                    currentLapTime = 0;
                }
            }
            else
            {
                currentLap--;
                // Backward crossings never take the counter below 0.
                if (currentLap < 0)
                {
                    currentLap = 0;
                }
            }
        }

        public void UpdateTimes()
        {
            // currentLapTime always grows, while raceTime stops once the lap counter passes the
            // race length.
            currentLapTime += Time.fixedDeltaTime;

            if (currentLap <= GameController.gameConfigData.CircuitsCountInRace)
            {
                raceTime += Time.deltaTime;
            }
        }

        public float BestLapTime
        {
            get
            {
                // The fastest recorded lap, or 0 before any is recorded. Unrecorded laps hold 0 and
                // are left out; sorting a copy keeps lapTimes in lap order.
                if (lapTimes == null)
                {
                    return 0;
                }
                float[] recordedTimes = Array.FindAll(lapTimes, time => time > 0);
                Array.Sort<float>(recordedTimes);

                return recordedTimes.Length > 0 ? recordedTimes[0] : 0;
            }
        }
    }
}

/// <summary>
/// Per-car values matching the CarController tuning fields. Unlike TrackInfo and BotInfo it has no
/// Serializable attribute, so Unity won't show or save it as a field of another component.
/// </summary>
public class CarInfo
{
    public GameObject carPrefab;
    public float armor;
    public float destructionPower;
    public float maxSpeed;
    public float acceleration;
    public float maxMotorTorque;
    public string carName;
    public DriveType driveType;
    public string ID;
    public float upgradePrice;
    public int MaterialIndex;
}

[System.Serializable]
public class TrackInfo
{
    public Texture texture;
    public string Title;
    public string Description;
    public int MinUnlockLevel;
}

[System.Serializable]
public class BotInfo
{
    public string Name;
    public Sprite Avatar;

    /// <summary>
    /// Hidden from the inspector, but as a public field of a Serializable class it is still
    /// serialized.
    /// </summary>
    [HideInInspector]
    public bool isBusy;
}
