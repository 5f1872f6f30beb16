using UnityEngine;
using Xunit;
using ZENVOVIK;

namespace Tests
{
	//one test for each job of JOBS.md, through the example host's scene
	public class JobTests : SceneTest
	{
		private static readonly string[] ATTACKS = { "vincent@standing left uppercut punch - loop", "vincent@a cross punch - loop", "kick" };

		private void Moves(string axis, float value, Pedestrian.cPedState state, string animation, Vector3 perSecond)
		{
			Vector3 start = Player.transform.position;
			Do("axis " + axis + " " + value, "frames 50");
			Assert.Equal(state, Player.pedState);
			Assert.Equal(animation, Player.actualAnimationName);
			Assert.True(Vector3.Distance(Player.transform.position - start, perSecond) < 0.2f, Player.transform.position.ToString());
			Do("axis " + axis + " 0", "frames 1");
		}

		[Fact]
		public void J01_WalkRunBackStrafeTurn()
		{
			Do("frames 5");
			Moves("Joystick_Vertical", 0.6f, Pedestrian.cPedState.walkingForward, "walking 0", new Vector3(0, 0, 2));
			Moves("Joystick_Vertical", 0.8f, Pedestrian.cPedState.running, "RunForward", new Vector3(0, 0, 6));
			Moves("Joystick_Vertical", -0.6f, Pedestrian.cPedState.walkingBackward, "RunBackward", new Vector3(0, 0, -4));
			Moves("Joystick_Horizontal", -0.2f, Pedestrian.cPedState.strafeLeft, "strafeLeft", new Vector3(-2, 0, 0));
			Moves("Joystick_Horizontal", 0.2f, Pedestrian.cPedState.strafeRight, "strafeRight", new Vector3(2, 0, 0));
			Do("axis MoveTouchpad_X 2", "frames 45", "axis MoveTouchpad_X 0");
			Near(45, Yaw(Player.transform), 1);
			Moves("Joystick_Vertical", 0.6f, Pedestrian.cPedState.walkingForward, "walking 0", new Vector3(1.414f, 0, 1.414f));
			Assert.Contains("sound: footstep (player)", Output);
		}

		[Fact]
		public void J02_Weapons()
		{
			Unlock("1,1,0,0");
			Do("frames 2");
			Place("walker", 0, 2, 180);
			Ped("walker").resistance = 100;
			Do("frames 5", "press ChangeWeapon", "frames 1", "release ChangeWeapon");
			Assert.Equal(Pedestrian.cWeaponState.arming, Player.weaponState);
			Assert.Equal("EquipRifle", Player.actualAnimationName);
			Assert.Equal("RifleSprite", WeaponManager.WEAPON_MANAGER.gunImage.sprite.name);
			Do("frames 50");
			Assert.Equal(Pedestrian.cWeaponState.armed, Player.weaponState);
			Do("press Attack1Button", "frames 50", "release Attack1Button", "frames 10");
			Assert.Equal(97.5f, Ped("walker").life, 2);
			Place("walker", 30, -30);
			Do("frames 60", "press ChangeWeapon", "frames 1", "release ChangeWeapon", "press Attack1Button", "frames 1", "release Attack1Button");
			Assert.Equal("GrenadeThrow", Player.actualAnimationName);
			Assert.Equal("GrenadeSprite", WeaponManager.WEAPON_MANAGER.gunImage.sprite.name);
			Do("frames 60", "press ChangeWeapon", "frames 1", "release ChangeWeapon");
			Assert.Equal(Pedestrian.cWeaponState.disarming, Player.weaponState);
			Assert.Equal("HolsterRifle", Player.actualAnimationName);
			Assert.Equal("HandSprite", WeaponManager.WEAPON_MANAGER.gunImage.sprite.name);
			Do("frames 50");
			Assert.Equal(Pedestrian.cWeaponState.notArmed, Player.weaponState);
		}

		[Fact]
		public void J03_Punch()
		{
			Do("frames 2");
			Place("walker", 0, 1, 180);
			Do("frames 2", "press Attack1Button", "frames 40");
			Assert.Equal("vincent@a cross punch - loop", Player.actualAnimationName);
			Assert.Equal(100, Ped("walker").life);
			Do("frames 20");
			Assert.Equal(75, Ped("walker").life);
			Do("release Attack1Button", "frames 110");
			Assert.True(Ped("walker").AIState == Pedestrian.cAIState.killing || Ped("walker").triyingToScape);
		}

		[Fact]
		public void J04_InteractWithPeopleVehiclesBlastPoints()
		{
			Do("frames 2");
			Place("walker", 0, 2, 180);
			Do("frames 3");
			Assert.True(Shown("PeopleButton"));
			Assert.False(Shown("DanceButton"));
			Do("press Slap", "frames 3", "release Slap");
			Assert.Equal("SlapWithGun", Player.actualAnimationName);
			Assert.Equal(99, Ped("walker").life);
			Place("walker", 30, -30);
			Do("frames 60");
			Place("woman", 0, 2, 180);
			Do("frames 3", "press MiddleFinger", "frames 3", "release MiddleFinger", "frames 30", "axis Joystick_Vertical -0.6", "frames 30", "axis Joystick_Vertical 0", "frames 80");
			Assert.Equal(Pedestrian.cAIState.peace, Ped("woman").AIState);
			Place("player", 0, 0);
			Place("woman", 0, 2, 180);
			Do("frames 3", "press MiddleFinger", "frames 3", "release MiddleFinger");
			Assert.Equal("FingerWithGun", Player.actualAnimationName);
			Do("frames 110");
			Assert.True(Ped("woman").AIState == Pedestrian.cAIState.killing || Ped("woman").triyingToScape);
			Place("woman", -30, 0);
			Place("player", 10, -13);
			Do("frames 3");
			Assert.True(Shown("VehicleButton") && Shown("PlantTimerBombButton") && Shown("ShowMiddleFingerButton"));
			Do("press TimerBomb", "frames 3", "release TimerBomb");
			Assert.Equal("PlantBombWIthGun", Player.actualAnimationName);
			Place("player", -10, -11.5f);
			Do("frames 3");
			Assert.True(Shown("BlastButton"));
			Do("call player EnterDanceBarOnWatchVideo", "frames 60");
			Place("player", 100, 104);
			Do("frames 3");
			Assert.True(Shown("PeopleButton") && Shown("DanceButton"));
			Do("press DanceRequest", "frames 2", "release DanceRequest", "frames 2");
			Assert.Equal("Dancing", Ped("dancer").actualAnimationName);
			Assert.True(Anim(Ped("dancer")).GetCurrentAnimatorStateInfo(0).IsName("Dancing"));
		}

		[Fact]
		public void J05_BuildingsAndTheDanceBar()
		{
			Do("frames 2");
			Place("player", 30, 24);
			Do("press EnterOrExitBuilding", "frames 3", "release EnterOrExitBuilding");
			Assert.Equal(new Vector3(30, 20, 30).ToString(), Player.transform.position.ToString());
			Assert.Equal(1, PlayerPrefs.GetInt("EnteredRoofTop"));
			Assert.Contains("achievement: EnteredRoofTop", Output);
			Assert.Contains("sound: TriggerEnter (player)", Output);
			Assert.Contains("sound: TriggerExit (player)", Output);

			Place("player", -30, 24);
			Do("press EnterOrExitBuilding", "frames 2", "release EnterOrExitBuilding", "axis Joystick_Vertical 0.6", "frames 80", "axis Joystick_Vertical 0");
			Assert.True(Shown("gunStoreInterior") && Shown("GunStore") && !Shown("GameUI"));
			Assert.True(Player.purchasingGun);
			Place("player", -100, 96);
			Do("press EnterOrExitBuilding", "frames 2", "release EnterOrExitBuilding");
			Assert.Equal(new Vector3(-30, 0, 21).ToString(), Player.transform.position.ToString());
			Assert.False(Shown("gunStoreInterior"));

			Place("player", -30, -36);
			Do("press EnterOrExitBuilding", "frames 2", "release EnterOrExitBuilding");
			Assert.True(Shown("DanceBarEntry"));
			Do("call player EnterDanceBar", "frames 300");
			Assert.True(Shown("danceBarInterior"));
			Assert.Equal(1, PlayerPrefs.GetInt("EnteredDanceBar"));
			Assert.Contains("analytics: OnDanceBarEntry", Output);
			Assert.Equal(Pedestrian.cPedState.dancing, Player.pedState);
			Assert.Equal("Dancing", Player.actualAnimationName);
			host.scene.objects["GoToDanceBarButton"].SetActive(false);
			Place("player", 100, 96);
			Do("press EnterOrExitBuilding", "frames 2", "release EnterOrExitBuilding");
			Assert.True(Shown("GoToDanceBarButton") && !Shown("danceBarInterior"));
		}

		[Fact]
		public void J06_CarDoorSequence()
		{
			Do("frames 5", "set player EnteringTheCar true", "frames 60");
			Assert.True(Player.IdleInCar);
			Assert.Equal("IdleInCar", Player.actualAnimationName);
			Assert.False(Shown("BaseBallBat"));
			Assert.True(Shown("VehicleButton") && !Shown("PlantTimerBombButton") && !Shown("ShowMiddleFingerButton"));
			Do("set player LeavingTheCar true", "frames 2");
			Assert.Equal("OutLeftCar", Player.actualAnimationName);
			Assert.True(Shown("BaseBallBat"));
			Do("frames 30");
			Assert.False(Player.LeavingTheCar || Player.IdleInCar);
			Assert.True(Shown("PlantTimerBombButton") && Shown("ShowMiddleFingerButton"));
		}

		[Fact]
		public void J07_Swim()
		{
			Unlock("1,0,0,0");
			Do("frames 2", "press ChangeWeapon", "frames 1", "release ChangeWeapon", "frames 60");
			Place("player", -60, 0);
			Do("axis Joystick_Vertical 0.6", "frames 5");
			Assert.True(Player.Swimming);
			Assert.Equal(Pedestrian.cWeaponState.notArmed, Player.weaponState);
			Assert.Equal("Swim_Crawl", Player.actualAnimationName);
			Assert.True(Part(Player, "WaterSplash").gameObject.activeSelf);
			Assert.Contains("sound: swim (Managers)", Output);
			Place("player", 0, 0);
			Do("frames 8");
			Assert.False(Player.Swimming || Part(Player, "WaterSplash").gameObject.activeSelf);
			Assert.Contains("sound stopped: swim (Managers)", Output);
		}

		[Fact]
		public void J08_NpcWanderAndFlee()
		{
			Place("walker", 10, 10);
			bool walked = false;
			for (int i = 0; i < 40; i++)
			{
				Do("frames 25");
				walked |= Ped("walker").pedState == Pedestrian.cPedState.walkingForward;
				Vector3 fromBase = Ped("walker").transform.position - new Vector3(10, 0, 10);
				Assert.True(Mathf.Abs(fromBase.x) <= 20 && Mathf.Abs(fromBase.z) <= 20);
			}
			Assert.True(walked);
			Place("walker", 0, 5);
			Do("call walker Scare", "frames 50");
			Assert.Equal(Pedestrian.cPedState.runningFromUs, Ped("walker").pedState);
			Assert.True(Ped("walker").transform.position.z > 8);
			Place("woman", 0, 2);
			Do("frames 50");
			Assert.Equal(Pedestrian.cPedState.idle, Ped("woman").pedState);
			Assert.True(Vector3.Distance(Ped("woman").transform.position, new Vector3(0, 0, 2)) < 0.1f);
			Near(180, Mathf.Abs(Yaw(Ped("woman").transform)), 5);
		}

		[Fact]
		public void J09_NpcFights()
		{
			Place("walker", 30, -30);
			Place("woman", 0, 10);
			Do("frames 2", "call woman TurnToKillingState", "frames 10");
			Assert.Equal(Pedestrian.cPedState.running, Ped("woman").pedState);
			Do("frames 90");
			Assert.Equal(Pedestrian.cPedState.walkingForward, Ped("woman").pedState);
			Do("frames 100");
			Assert.Contains(Ped("woman").actualAnimationName, ATTACKS);
			Assert.True(Player.life < 100);

			Place("woman", -30, 0);
			Place("player", 0, 0);
			Place("police", 20, -20);
			float life = Player.life;
			Do("call police TurnToKillingState", "frames 100");
			Near(-45, Yaw(Ped("police").transform), 2);
			Assert.InRange(Count("RifleBullet"), 9, 11);
			Assert.True(Player.life < life);
		}

		[Fact]
		public void J10_DamageAndDeath()
		{
			Do("frames 2", "call walker Hit 10,0,10 5 30 true true false false test");
			Assert.Equal(70, Ped("walker").life);
			Assert.Equal(2, Count("Blood"));
			Do("call walker Hit 10,0,10 5 100 true true false false test");
			Assert.False(Ped("walker").alive);
			Assert.Equal("Die", Ped("walker").actualAnimationName);
			Assert.Equal(200, PlayerPrefs.GetInt("Cash"));
			Assert.Equal(1, PlayerPrefs.GetInt("Kill"));
			Assert.Equal(1, PedestrianManager.KILLED_PEOPLE_SINCE_LAST_RESTART);
			Assert.Contains("achievement: Kill", Output);
			Assert.Contains("Scream", Output);
			Do("frames 260");
			Assert.False(Ped("walker").gameObject.activeSelf);

			Do("call player Hit 0,0,0 5 50 true true false false test", "frames 1");
			Assert.Equal(95, Player.life);
			Assert.True(Shown("BloodOverlay"));
			Assert.Equal("Rifle_Hit_L_2", Player.actualAnimationName);
			Assert.Contains("sound: ProvokePedestrian (player)", Output);
			Do("call player DieForcefully", "frames 1");
			Assert.False(Player.alive || Anim(Player).enabled || Player.GetComponent<Collider>().enabled);
			Do("frames 160");
			Assert.True(Shown("Wasted") && !Shown("GameUI"));
			Do("frames 150");
			Assert.True(Shown("BuyMedPack") && !Shown("Wasted"));
		}

		[Fact]
		public void J11_Respawn()
		{
			Do("frames 2", "call player EnterDanceBarOnWatchVideo", "call player DisableOnDamage", "call walker DisableOnDamage", "frames 2");
			Do("call player Respawn", "call walker Resurrect 5,0,5", "frames 2");
			Assert.Equal(new Vector3(0, 0, -10).ToString(), Player.transform.position.ToString());
			Assert.True(Player.alive && Ped("walker").alive);
			Assert.Equal(100, Player.life);
			Assert.Equal(100, Ped("walker").life);
			Assert.Equal(Pedestrian.cPedState.idle, Player.pedState);
			Assert.False(Shown("gunStoreInterior") || Shown("danceBarInterior"));
			Assert.Equal(new Vector3(5, 0, 5).ToString(), Ped("walker").transform.position.ToString());
		}

		[Fact]
		public void J12_FallFromAHeight()
		{
			Place("player", 30, 24);
			Do("frames 2", "press EnterOrExitBuilding", "frames 2", "release EnterOrExitBuilding", "axis Joystick_Vertical 0.6", "frames 150");
			Assert.Equal(Pedestrian.cPedState.falling, Player.pedState);
			Assert.Equal("Falling", Player.actualAnimationName);
			Assert.True(Player.alive);
			Do("frames 100");
			Assert.False(Player.alive);
			Assert.Contains("sound: FallFromBuilding (player)", Output);
		}

		[Fact]
		public void J13_DanceBarDancers()
		{
			Do("frames 2", "call player EnterDanceBarOnWatchVideo", "frames 5");
			Assert.Equal(Pedestrian.cPedState.dancing, Ped("dancer2").pedState);
			Assert.InRange(Anim(Ped("dancer2")).GetFloat("RandomDance"), 0, 17);
			Assert.True(Anim(Ped("dancer")).GetFloat("RandomDance") + Anim(Ped("dancer2")).GetFloat("RandomDance") > 0);
			Place("player", 100, 104);
			Do("frames 60");
			Assert.Equal(Pedestrian.cPedState.idle, Ped("dancer").pedState);
			Near(180, Mathf.Abs(Yaw(Ped("dancer").transform)), 5);
			Do("press Slap", "frames 2", "release Slap", "frames 50");
			Assert.Equal(Pedestrian.cAIState.killing, Ped("dancer").AIState);
			Assert.Equal(99, Ped("dancer").life);
			Assert.Contains(Ped("dancer").actualAnimationName, ATTACKS);
		}

		[Fact]
		public void J14_BumpingIntoProps()
		{
			foreach ((float x, string sound) in new[] { (-20f, "props"), (-15f, "metal"), (-10f, "box") })
			{
				Place("player", x, 18);
				Do("axis Joystick_Vertical 0.6", "frames 50");
				Assert.Contains("sound: " + sound + " (Managers)", Output);
			}
		}

		[Fact]
		public void J15_WeaponUnlockState()
		{
			Unlock("0,1,0,0");
			Do("frames 1");
			GenericWeapon[] weapons = { Part(Player, "Rifle").GetComponent<GenericWeapon>(), Part(Player, "Grenade").GetComponent<GenericWeapon>(), Part(Player, "Bazooka").GetComponent<GenericWeapon>() };
			Assert.False(weapons[0].isUnlocked || weapons[2].isUnlocked);
			Assert.True(weapons[1].isUnlocked);
			Assert.Equal(weapons, UIManager.Instance.GunStore.weapons);
			Assert.True(Player.WeHaveUnlockedWeapons());
			Assert.Equal(1, Player.GetFirstUnlockedWeaponIndex());
		}

		[Fact]
		public void J16_AimCameraFocusSensitivity()
		{
			Unlock("1,0,0,0");
			Do("frames 2");
			Assert.Equal(1, PlayerPrefs.GetFloat("Sensitivity"));
			Assert.Equal(0.5f, Player.GetComponent<SmoothMouseLook>().sensitivity);
			Do("press ChangeWeapon", "frames 1", "release ChangeWeapon", "frames 60", "axis MoveTouchpad_Y 1", "frames 60");
			Transform shooting = Player.mainFocusShooting;
			Assert.True(Vector3.Distance(Player.mainFocus.position, shooting.position) < 0.5f);
			Near(30, 2 * Mathf.Abs((float)System.Math.Asin(Part(Player, "mixamorig:Spine2").localRotation.z)) * 180 / 3.14159f, 0.5f);
			Do("axis MoveTouchpad_Y 0", "press UseHands", "frames 1", "release UseHands", "frames 300");
			Assert.True(Vector3.Distance(Player.mainFocus.position, Player.mainFocusNormal.position) < 0.1f);
			Do("pref Sensitivity 3.0", "call player UpdateSensitivity");
			Assert.Equal(1.5f, Player.GetComponent<SmoothMouseLook>().sensitivity);
		}

		[Fact]
		public void J17_FirstPersonCameraMode()
		{
			MainDefines.FPS_CAMERA = true;
			Do("frames 10");
			Assert.Equal(Pedestrian.cWeaponState.armed, Player.weaponState);
			Assert.True(Anim(Player).GetCurrentAnimatorStateInfo(0).IsName("Rifle_Idle"));
			Assert.Equal(0.1f, Anim(Player).speed);
			Assert.Equal("player", Part(Player, "Generic").parent.name);
			Do("frames 45");
			Assert.Equal("Weapons", Part(Player, "Generic").parent.name);
			Place("player", -60, 0);
			Do("frames 3");
			Assert.True(Anim(Player).GetCurrentAnimatorStateInfo(0).IsName("walking"));
		}
	}
}
