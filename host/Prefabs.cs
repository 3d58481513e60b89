/*
 * Builds every prefab the Main scene needs and keeps the public ones in fields for MainScene to
 * hand out. The constructor runs Shots first, because the guns, drones, enemies and bosses are
 * given the bullet and missile prefabs it stores in private fields; the player car, enemies,
 * bosses and pickups follow. Each prefab is assembled from a script object with a collider body,
 * named art and child objects, then registered through Engine.Prefab. Enemies that come in
 * variants are built in loops whose index sets their numbers, and are collected into lists.
 */
using System.Collections.Generic;
using UnityEngine;
using static Host.Build;

namespace Host
{
    /// <summary>The Main scene's prefabs: the player's car, the enemies, bosses, shots, pickups and particles.</summary>
    class Prefabs
    {
        /// <summary>
        /// Read by MainScene; the lists start empty and are filled only in the constructor.
        /// </summary>
        public PlayerCar playerCar;
        public EnemyMegaMissile megaMissile;
        public List<EnemyBuggy> buggies = new List<EnemyBuggy>();
        public List<EnemyJeep> jeeps = new List<EnemyJeep>();
        public List<EnemyLongTruck> longTrucks = new List<EnemyLongTruck>();
        public List<EnemyPowerTruck> powerTrucks = new List<EnemyPowerTruck>();
        public List<EnemyApc> apcs = new List<EnemyApc>();
        public List<EnemyTank> tanks = new List<EnemyTank>();
        public PowerMissile powerMissile;
        public Power cashSingle, cashPower, dronePower, mediPower, superPower;

        /// <summary>
        /// Used only inside this class, where they are passed to the player's guns and to the
        /// enemies and bosses.
        /// </summary>
        PlayerFrontBullet frontBullet;
        PlayerSideBullet sideBullet;
        Missile missile;
        EnemyBullet enemyBullet;
        EnemyMissile enemyMissile;

        public Prefabs()
        {
            // Pickups can run last because none of the prefabs here refer to them; only
            // MainScene's power spawner does.
            Shots();
            PlayerCar();
            Enemies();
            Bosses();
            Pickups();
        }

        /// <summary>A particle effect that moves as it is told and goes after a second.</summary>
        public static Particle Particle(string name)
        {
            // Static and independent of any Prefabs instance; the effect gets its own Rigidbody2D
            // and a one-second lifetime.
            var particle = Script<Particle>(name);
            particle.rb2d = particle.gameObject.AddComponent<Rigidbody2D>();
            particle.destroyAfterSecond = 1f;
            return Engine.Prefab(particle);
        }

        /// <summary>
        /// Shared by the six regular shots. It makes a named object, gives it a body of the given
        /// radius and tag, and registers it; bullets use radius 0.1 and missiles 0.15.
        /// </summary>
        static T Shot<T>(string name, string tag, float radius) where T : MonoBehaviour, new()
        {
            var shot = Script<T>(name);
            Body(shot.gameObject, radius, tag);
            return Engine.Prefab(shot);
        }

        void Shots()
        {
            frontBullet = Shot<PlayerFrontBullet>("PlayerFrontBullet", "PlayerFrontBullet", 0.1f);
            // Each shot stores the Rigidbody2D that Body attached in Shot, and its own Transform.
            frontBullet.bulletRb2d = frontBullet.GetComponent<Rigidbody2D>();
            frontBullet.bulletTransform = frontBullet.transform;
            sideBullet = Shot<PlayerSideBullet>("PlayerSideBullet", "PlayerSideBullet", 0.1f);
            sideBullet.bulletRb2d = sideBullet.GetComponent<Rigidbody2D>();
            sideBullet.bulletTransform = sideBullet.transform;
            // For the two player missiles the tag differs from the object name: "PlayerCarMissile"
            // and "PlayerCarPowerMissile".
            missile = Shot<Missile>("Missile", "PlayerCarMissile", 0.15f);
            missile.missileRb2d = missile.GetComponent<Rigidbody2D>();
            missile.missileTransform = missile.transform;
            powerMissile = Shot<PowerMissile>("PowerMissile", "PlayerCarPowerMissile", 0.15f);
            powerMissile.missileRb2d = powerMissile.GetComponent<Rigidbody2D>();
            powerMissile.missileTransform = powerMissile.transform;
            enemyBullet = Shot<EnemyBullet>("EnemyBullet", "EnemyBullet", 0.1f);
            enemyBullet.bulletRb2d = enemyBullet.GetComponent<Rigidbody2D>();
            enemyBullet.bulletTransform = enemyBullet.transform;
            enemyMissile = Shot<EnemyMissile>("EnemyMissile", "EnemyMissile", 0.15f);
            enemyMissile.missileRb2d = enemyMissile.GetComponent<Rigidbody2D>();
            enemyMissile.missileTransform = enemyMissile.transform;

            // Built by hand rather than through Shot, with a larger 0.3 body, its own art and an
            // alert child. The 180° turn about z makes its local up face down the screen.
            megaMissile = Script<EnemyMegaMissile>("EnemyMegaMissile");
            megaMissile.transform.localEulerAngles = new Vector3(0, 0, 180);
            megaMissile.enemyMissileRb2d = Body(megaMissile.gameObject, 0.3f, "EnemyMegaMissile");
            Draw(megaMissile.gameObject, "megaMissile");
            megaMissile.alertSignalObj = Obj("alertSignal", megaMissile.gameObject);
            Draw(megaMissile.alertSignalObj, "alert");
            megaMissile.alertSignalTransform = megaMissile.alertSignalObj.transform;
            megaMissile.enemyMissileVelocity = 6f;
            megaMissile.fireAfterSecond = 1.5f;
            Engine.Prefab(megaMissile);
        }

        /// <summary>
        /// Builds two levels: a GunMovement at (x, 0, 0) under the car, then a spawner at (0, y, 0)
        /// under the gun, so the spawner follows the gun's movement. frontGun and sideGun are
        /// always opposite, with fireRate 0.15 for the front and 0.3 for the sides. Both bullet
        /// prefabs are given, so Shots must have run, or they are null.
        /// </summary>
        PlayerBulletSpawner Gun(GameObject car, string name, float x, float y, bool front)
        {
            var gun = Script<GunMovement>(name, car);
            gun.transform.localPosition = new Vector3(x, 0, 0);
            gun.speed = 0.1f;
            gun.length = 0.5f;
            var spawner = Script<PlayerBulletSpawner>("BulletSpawner", gun.gameObject);
            spawner.transform.localPosition = new Vector3(0, y, 0);
            spawner.frontGun = front;
            spawner.sideGun = !front;
            spawner.fireRate = front ? 0.15f : 0.3f;
            spawner.bulletVelocity = 12f;
            spawner.destroyBulletAfterSecond = 1f;
            spawner.frontBulletPrefab = frontBullet;
            spawner.sideBulletPrefab = sideBullet;
            return Widgets(spawner);
        }

        void PlayerCar()
        {
            // The local car and the playerCar field are the same object.
            var car = playerCar = Script<PlayerCar>("PlayerCar");
            Body(car.gameObject, 0.5f, "PlayerCar");
            Draw(car.gameObject, "car");
            car.vinyleObj = Obj("vinyle", car.gameObject);
            car.vinyleTransform = car.vinyleObj.transform;
            // Four vinyl scales from 0.6 to 0.9 in steps of 0.1.
            car.vinyleScale1 = 0.6f;
            car.vinyleScale2 = 0.7f;
            car.vinyleScale3 = 0.8f;
            car.vinyleScale4 = 0.9f;
            car.droneDeactivateTimer = 8f;
            // Both drones start inactive under the car.
            car.rightDrone = Drone(car.gameObject, "rightDrone", true);
            car.leftDrone = Drone(car.gameObject, "leftDrone", false);
            car.playerCarInitialPositionSpeed = 0.5f;
            // The car starts at y -4.5 and moves at 0.5 to rest at -3.5, with a combat position at
            // -2.5. On a win it drives to y 8 at 1.5, and on a loss to y -8 at 2.
            car.playerCarInitialPosition = new Vector3(0, -4.5f, 0);
            car.playerCarRestPositionSpeed = 0.5f;
            car.playerCarRestPosition = new Vector3(0, -3.5f, 0);
            car.playerCarWinPositionSpeed = 1.5f;
            car.playerCarWinPosition = new Vector3(0, 8f, 0);
            car.playerCarLosePositionSpeed = 2f;
            car.playerCarLosePosition = new Vector3(0, -8f, 0);
            car.playerCarCombatPosition = new Vector3(0, -2.5f, 0);
            car.combatPositionMoveSpeed = 0.05f;
            car.restPositionMoveSpeed = 0.05f;
            car.playerCarShield = true;
            car.playerCarDragMotion = false;
            car.healthMultiplier = 20;
            car.singleCashAdd = 10;
            car.doubleCashAdd = 50;
            // Hit values per source: an enemy bullet counts 1, a missile 3, a buggy or power truck
            // 5, a jeep 6 and a long truck 8.
            car.enemyBulletHit = 1;
            car.enemyBuggyHit = 5;
            car.enemyPowerTruckHit = 5;
            car.enemyLongTruckHit = 8;
            car.enemyJeepHit = 6;
            car.enemyMissileHit = 3;
            car.timeSlowDownValue = 0.25f;
            car.leftLimit = -2.2f;
            car.rightLimit = 2.2f;
            car.loseParticle = Obj("loseParticle", car.gameObject, active: false);
            // FrontGun sits at the centre with its spawner 0.6 up; RightGun and LeftGun sit at x
            // ±0.35 with spawners 0.3 up, matching the weapon offsets of MainScene's menu car.
            Gun(car.gameObject, "FrontGun", 0f, 0.6f, true);
            Gun(car.gameObject, "RightGun", 0.35f, 0.3f, false);
            Gun(car.gameObject, "LeftGun", -0.35f, 0.3f, false);
            // The missile spawner sits 0.5 up and fires the player missile from Shots at velocity
            // 6, destroying it after 2 s.
            var missiles = Script<MissileSpawner>("MissileSpawner", car.gameObject);
            missiles.transform.localPosition = new Vector3(0, 0.5f, 0);
            missiles.destroyMissileAfterSecond = 2f;
            missiles.missileVelocity = 6f;
            missiles.fireRate = 2f;
            missiles.missilePrefab = missile;
            Widgets(missiles);
            // Registered only after all guns, drones and the missile spawner are attached.
            Engine.Prefab(Widgets(car));
        }

        /// <summary>
        /// Each drone gets both sides' start and end positions, (±2, -4) and (±0.9, 0);
        /// isRightDrone and isLeftDrone are always opposite. Its gun is a front gun with fireRate
        /// 0.3.
        /// </summary>
        DroneMovement Drone(GameObject car, string name, bool right)
        {
            var drone = Script<DroneMovement>(name, car, active: false);
            Draw(drone.gameObject, "drone");
            drone.healthFinalLimit = 1f;
            drone.isRightDrone = right;
            drone.isLeftDrone = !right;
            drone.droneSetSpeed = 0.6f;
            drone.rightDroneInitialPos = new Vector3(2f, -4f, 0);
            drone.leftDroneInitialPos = new Vector3(-2f, -4f, 0);
            drone.rightDroneFinalPos = new Vector3(0.9f, 0, 0);
            drone.leftDroneFinalPos = new Vector3(-0.9f, 0, 0);
            drone.speed = 0.2f;
            drone.length = 0.5f;
            var gun = Script<PlayerBulletSpawner>("BulletSpawner", drone.gameObject);
            gun.transform.localPosition = new Vector3(0, 0.4f, 0);
            gun.frontGun = true;
            gun.fireRate = 0.3f;
            gun.bulletVelocity = 12f;
            gun.destroyBulletAfterSecond = 1f;
            gun.frontBulletPrefab = frontBullet;
            gun.sideBulletPrefab = sideBullet;
            Widgets(gun);
            return Widgets(drone);
        }

        /// <summary>A health bar over an enemy; its fill slides left as the enemy is hit.</summary>
        static Transform Bar(GameObject enemy)
        {
            // The bar sits 0.6 above the enemy's centre with fill as its direct child, so a caller
            // that needs the bar itself takes the parent of the returned fill.
            var bar = Obj("healthBar", enemy, 0, 0.6f);
            return Obj("fill", bar).transform;
        }

        /// <summary>
        /// The turret sits at the enemy's origin with its bullet spawner 0.5 up inside it, so the
        /// spawner turns with the turret. It uses no instance state; the spawner is returned
        /// through the out parameter.
        /// </summary>
        Transform Turret(GameObject enemy, out Transform spawner)
        {
            var turret = Obj("turret", enemy);
            spawner = Obj("bulletSpawner", turret, 0, 0.5f).transform;
            return turret.transform;
        }

        void Enemies()
        {
            // Five buggies, EnemyBuggy1 to EnemyBuggy5. health is 1 + i % 3, giving 1, 2, 3, 1, 2,
            // and the start velocity is 1.6 + 0.2 × i, giving 1.6 up to 2.4.
            for (int i = 0; i < 5; i++)
            {
                var buggy = Script<EnemyBuggy>("EnemyBuggy" + (i + 1));
                buggy.enemyCarRb2d = Body(buggy.gameObject, 0.4f, "EnemyBuggy");
                Draw(buggy.gameObject, "buggy");
                buggy.health = 1 + i % 3;
                buggy.enemyCarStartVelocity = 1.6f + 0.2f * i;
                buggy.healthBarTransform = Bar(buggy.gameObject);
                buggy.healthFinalLimit = -1f;
                buggies.Add(Engine.Prefab(buggy));
            }
            // Two jeeps with healthMultiplier 3 and 4. midPointY 3 lies between lowerLimit 1.5 and
            // upperLimit 3.5, and the velocities are 2 at start, 1 final and 3 when broken.
            for (int i = 0; i < 2; i++)
            {
                var jeep = Script<EnemyJeep>("EnemyJeep" + (i + 1));
                jeep.enemyCarRb2d = Body(jeep.gameObject, 0.45f, "EnemyJeep");
                Draw(jeep.gameObject, "jeep");
                jeep.playerMissileHit = 2;
                jeep.healthMultiplier = 3 + i;
                jeep.healthBarTransform = Bar(jeep.gameObject);
                // This works because Bar makes the fill a direct child of the bar.
                jeep.healthBar = jeep.healthBarTransform.parent.gameObject;
                jeep.healthFinalLimit = -1f;
                jeep.midPointY = 3f;
                jeep.lowerLimit = 1.5f;
                jeep.upperLimit = 3.5f;
                jeep.enemyCarStartVelocity = 2f;
                jeep.enemyCarFinalVelocity = 1f;
                jeep.enemyCarBrokenVelocity = 3f;
                jeep.brokenCar = Obj("brokenCar", jeep.gameObject, active: false);
                jeep.turretTransform = Turret(jeep.gameObject, out jeep.bulletSpawnerTransform);
                jeep.destroyBulletAfterSecond = 3f;
                jeep.bulletVelocity = 5f;
                jeep.fireRate = 2.5f;
                jeep.bulletPrefab = enemyBullet;
                jeeps.Add(Engine.Prefab(jeep));
            }
            // Two long trucks with healthMultiplier 5 and 6, a larger 0.6 body and fireRate 1.5,
            // against the jeep's 2.5.
            for (int i = 0; i < 2; i++)
            {
                var truck = Script<EnemyLongTruck>("EnemyLongTruck" + (i + 1));
                truck.enemyCarRb2d = Body(truck.gameObject, 0.6f, "EnemyLongTruck");
                Draw(truck.gameObject, "longTruck");
                truck.playerMissileHit = 2;
                truck.healthMultiplier = 5 + i;
                truck.healthBarTransform = Bar(truck.gameObject);
                truck.healthBar = truck.healthBarTransform.parent.gameObject;
                truck.healthFinalLimit = -1f;
                truck.enemyCarStartVelocity = 1.2f;
                truck.brokenCar = Obj("brokenCar", truck.gameObject, active: false);
                truck.turretTransform = Turret(truck.gameObject, out truck.bulletSpawnerTransform);
                truck.destroyBulletAfterSecond = 3f;
                truck.bulletVelocity = 5f;
                truck.fireRate = 1.5f;
                truck.bulletPrefab = enemyBullet;
                longTrucks.Add(Engine.Prefab(truck));
            }
            // The index sets both the name suffix and the one flag that is true; for example, i 2
            // gives EnemyPowerTruckCash with only isCashTruck set. The loop bound 4 matches the
            // length of kinds.
            string[] kinds = { "Medi", "Drone", "Cash", "SuperDrone" };
            for (int i = 0; i < 4; i++)
            {
                var truck = Script<EnemyPowerTruck>("EnemyPowerTruck" + kinds[i]);
                truck.enemyCarRb2d = Body(truck.gameObject, 0.45f, "EnemyPowerTruck");
                Draw(truck.gameObject, "powerTruck");
                truck.isMediTruck = i == 0;
                truck.isDroneTruck = i == 1;
                truck.isCashTruck = i == 2;
                truck.isSuperDroneTruck = i == 3;
                truck.healthMultiplier = 2;
                truck.healthBarTransform = Bar(truck.gameObject);
                truck.healthFinalLimit = -1f;
                truck.enemyCarStartVelocity = 1.5f;
                truck.brokenCar = Obj("brokenCar", truck.gameObject, active: false);
                powerTrucks.Add(Engine.Prefab(truck));
            }
        }

        /// <summary>A boss drone, off until the level asks for it, with a gun that fires down.</summary>
        static Transform BossDrone(GameObject boss, string name, float x)
        {
            // Unlike the other parts, the drone script is added to a plain object with
            // AddComponent. The drone starts inactive, and the method returns its gun, so callers
            // reach the drone through the gun's parent.
            var drone = Obj(name, boss, x, 0, active: false).AddComponent<EnemyDroneMovement>();
            Draw(drone.gameObject, "enemyDrone");
            drone.speed = 0.2f;
            drone.length = 0.5f;
            var gun = Obj("bulletSpawner", drone.gameObject, 0, -0.3f);
            // Turned 180° about z so the spawner's up points down, 0.3 below the drone.
            gun.transform.localEulerAngles = new Vector3(0, 0, 180);
            return gun.transform;
        }

        /// <summary>
        /// The APC and the tank share nearly every value. The APC has fireRate 2.5 and one bullet
        /// spawner; the tank has fireRate 2 and two spawners at x ±0.3. Both bosses get drones at x
        /// ±1.2 and start at movement point 2 of the range 0 to 5.
        /// </summary>
        void Bosses()
        {
            var apc = Script<EnemyApc>("EnemyApc");
            // The tag "EnemyAPC" differs in case from the object name "EnemyApc"; the Rigidbody2D
            // that Body returns is not stored for either boss.
            Body(apc.gameObject, 0.9f, "EnemyAPC");
            Draw(apc.gameObject, "apc");
            apc.healthBarTransform = Bar(apc.gameObject);
            apc.healthFinalLimit = -1f;
            apc.megaMissileRate = 6f;
            apc.powerRate = 8f;
            apc.cashRate = 5f;
            apc.playerMissileHit = 3;
            apc.firstMovementPointIndex = 2;
            apc.lowestMovementPoint = 0;
            apc.highestMovementPoints = 5;
            apc.speed = 1f;
            apc.consecutiveNosOfFire = 3;
            apc.consecutiveFireRate = 0.2f;
            apc.destroyBulletAfterSecond = 3f;
            apc.bulletVelocity = 5f;
            apc.fireRate = 2.5f;
            apc.bulletPrefab = enemyBullet;
            apc.missilePrefab = enemyMissile;
            apc.turret = Obj("turret", apc.gameObject).transform;
            apc.bulletSpawnerTransform = Obj("bulletSpawner", apc.turret.gameObject, 0, 0.6f).transform;
            apc.rightDroneBulletSpawner = BossDrone(apc.gameObject, "rightDrone", 1.2f);
            apc.rightDrone = apc.rightDroneBulletSpawner.parent.gameObject;
            apc.leftDroneBulletSpawner = BossDrone(apc.gameObject, "leftDrone", -1.2f);
            apc.leftDrone = apc.leftDroneBulletSpawner.parent.gameObject;
            apcs.Add(Engine.Prefab(apc));

            var tank = Script<EnemyTank>("EnemyTank");
            Body(tank.gameObject, 0.9f, "EnemyTank");
            Draw(tank.gameObject, "tank");
            tank.healthBarTransform = Bar(tank.gameObject);
            tank.healthFinalLimit = -1f;
            tank.megaMissileRate = 6f;
            tank.powerRate = 8f;
            tank.cashRate = 5f;
            tank.playerMissileHit = 3;
            tank.firstMovementPointIndex = 2;
            tank.lowestMovementPoint = 0;
            tank.highestMovementPoints = 5;
            tank.speed = 1f;
            tank.consecutiveNosOfFire = 3;
            tank.consecutiveFireRate = 0.2f;
            tank.destroyBulletAfterSecond = 3f;
            tank.bulletVelocity = 5f;
            tank.fireRate = 2f;
            tank.bulletPrefab = enemyBullet;
            tank.missilePrefab = enemyMissile;
            tank.turret = Obj("turret", tank.gameObject).transform;
            tank.leftBulletSpawnerTransform = Obj("leftBulletSpawner", tank.turret.gameObject, -0.3f, 0.6f).transform;
            tank.rightBulletSpawnerTransform = Obj("rightBulletSpawner", tank.turret.gameObject, 0.3f, 0.6f).transform;
            tank.rightDroneBulletSpawner = BossDrone(tank.gameObject, "rightDrone", 1.2f);
            tank.rightDrone = tank.rightDroneBulletSpawner.parent.gameObject;
            tank.leftDroneBulletSpawner = BossDrone(tank.gameObject, "leftDrone", -1.2f);
            tank.leftDrone = tank.leftDroneBulletSpawner.parent.gameObject;
            tanks.Add(Engine.Prefab(tank));
        }

        /// <summary>
        /// The name serves as both the object name and the art name. Each pickup lasts 6 s and has
        /// four force and four torque choices.
        /// </summary>
        static Power Pickup(string name, string tag)
        {
            var power = Script<Power>(name);
            power.rb2d = Body(power.gameObject, 0.25f, tag);
            Draw(power.gameObject, name);
            power.destroyAfterSecond = 6f;
            power.forceList = new List<float> { 30f, 45f, 60f, 90f };
            power.torqueList = new List<float> { 30f, 60f, 90f, 120f };
            return Engine.Prefab(power);
        }

        void Pickups()
        {
            // Tags equal names for every pickup; the mediPower field holds the one named
            // "HealthPower".
            cashSingle = Pickup("SingleCash", "SingleCash");
            cashPower = Pickup("CashPower", "CashPower");
            dronePower = Pickup("DronePower", "DronePower");
            mediPower = Pickup("HealthPower", "HealthPower");
            superPower = Pickup("SuperDronePower", "SuperDronePower");
        }
    }
}
