/*
 * drives the scene with Do command lines such as frames, press, axis, call and set, then checks
 * pedestrian state, shown objects, PlayerPrefs and the static kill counter. SceneTest gives every
 * test cleared prefs and statics and a new host.
 */
using UnityEngine;
using Xunit;
using ZENVOVIK;

namespace Tests
{
	//the rules and branches that the jobs rest on
	public class RuleTests : SceneTest
	{
		/// <summary>
		/// wraps Pedestrian.Hit at the origin with the other flags fixed and the tag "test", so
		/// tests vary only speed, damage and hideOnDiying, and returns Hit's own result.
		/// </summary>
		private bool Hit(string name, float speed, float damage, bool hideOnDiying = false)
		{
			return Ped(name).Hit(Vector3.zero, speed, damage, true, false, hideOnDiying, false, "test");
		}

		[Fact]
		public void NpcHitRules()
		{
			Do("frames 2");
			Ped("walker").resistance = 2;
			// with resistance 2, speed 1.9 is no hit and life stays 100, while speed -5 is a hit:
			// 30 damage takes life from 100 to 85.
			Assert.False(Hit("walker", 1.9f, 30));
			Assert.Equal(100, Ped("walker").life);
			Assert.True(Hit("walker", -5, 30));
			Assert.Equal(85, Ped("walker").life);
			// the first 200 damage kills; a second hit on the dead walker returns false, and the
			// kill is counted once with 200 cash.
			Hit("walker", 5, 200);
			Assert.False(Hit("walker", 5, 200));
			Assert.Equal(200, PlayerPrefs.GetInt("Cash"));
			Assert.Equal(1, PlayerPrefs.GetInt("Kill"));
			Assert.Equal(1, PedestrianManager.KILLED_PEOPLE_SINCE_LAST_RESTART);

			// one light hit turns police and dancer to killing; killing the police leaves cash at
			// 200 while the count still rises to 2.
			Hit("police", 5, 10);
			Hit("dancer", 5, 10);
			Assert.Equal(Pedestrian.cAIState.killing, Ped("police").AIState);
			Assert.Equal(Pedestrian.cAIState.killing, Ped("dancer").AIState);
			Hit("police", 5, 200);
			Assert.Equal(200, PlayerPrefs.GetInt("Cash"));
			Assert.Equal(2, PedestrianManager.KILLED_PEOPLE_SINCE_LAST_RESTART);

			Hit("woman", 5, 200, true);
			Assert.False(Ped("woman").gameObject.activeSelf);
			Assert.Equal(BasicDefines.TOO_FAR_POSITION, Ped("woman").transform.position);
		}

		[Fact]
		public void PlayerHitRules()
		{
			Do("frames 2");
			// after a player hit, further hits fail for at least 10 frames, and 30 damage costs
			// only 3 life; after 50 more frames a hit lands again, giving 94.
			Assert.True(Hit("player", 5, 30));
			Assert.False(Hit("player", 5, 30));
			Do("frames 10");
			Assert.False(Hit("player", 5, 30));
			Assert.Equal(97, Player.life);
			Do("frames 50");
			Assert.True(Hit("player", 5, 30));
			Assert.Equal(94, Player.life);
			Do("frames 60");
			Hit("player", 5, 1000);
			// the || short-circuits, so this Hit runs only once the player is dead and must then
			// fail; that death counts as a kill but adds no cash.
			Assert.False(Player.alive || Hit("player", 5, 1000));
			Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
			Assert.Equal(1, PedestrianManager.KILLED_PEOPLE_SINCE_LAST_RESTART);
		}

		[Fact]
		public void WeaponCycleSkipsLockedWeaponsThenHands()
		{
			// the 0 entry is skipped; each press waits 60 frames before checking.
			Unlock("1,0,1");
			Do("frames 2");
			foreach (string expected in new[] { "Rifle", "Bazooka" })
			{
				Do("press ChangeWeapon", "frames 1", "release ChangeWeapon", "frames 60");
				Assert.Equal(Pedestrian.cWeaponState.armed, Player.weaponState);
				Assert.Equal(expected, Player.CurrentWeapon.name);
				Assert.True(Player.CurrentWeapon.gameObject.activeSelf);
			}
			// past the last unlocked weapon the cycle returns to hands and shows the bat.
			Do("press ChangeWeapon", "frames 1", "release ChangeWeapon", "frames 60");
			Assert.Equal(Pedestrian.cWeaponState.notArmed, Player.weaponState);
			Assert.False(Player.CurrentWeapon.gameObject.activeSelf);
			Assert.True(Shown("BaseBallBat"));
		}

		[Fact]
		public void WithNothingUnlockedChangeWeaponKeepsHands()
		{
			Do("frames 2", "press ChangeWeapon", "frames 1", "release ChangeWeapon", "frames 5");
			Assert.Equal(Pedestrian.cWeaponState.notArmed, Player.weaponState);
			Assert.Equal("HandSprite", WeaponManager.WEAPON_MANAGER.gunImage.sprite.name);
		}

		[Fact]
		public void PauseFlagsIgnoreThePlayersControls()
		{
			Do("frames 2", "axis Joystick_Vertical 0.8", "press Attack1Button");
			// each pass sets exactly one flag, and the held stick and attack must leave the player
			// idle at the origin; the constructor clears the last flag for the next test.
			for (int flag = 0; flag < 3; flag++)
			{
				SceneConnector.PAUSE_MODE = flag == 0;
				SceneConnector.SPECIAL_PAUSE = flag == 1;
				SceneConnector.STORE_PAUSE = flag == 2;
				Place("player", 0, 0);
				Do("frames 20");
				Assert.True(Player.transform.position.magnitude < 0.01f);
				Assert.Equal("vincent@idlenormal", Player.actualAnimationName);
			}
		}

		[Fact]
		public void SwimmingClearsTheOtherActions()
		{
			Unlock("1,0,0,0");
			// relies on x -60 being water, where only crawling remains and no footstep line is
			// printed.
			Place("player", -60, 0);
			Do("axis Joystick_Vertical 0.6", "press Attack1Button", "press ChangeWeapon", "frames 60");
			Assert.Equal(Pedestrian.cWeaponState.notArmed, Player.weaponState);
			Assert.Equal("Swim_Crawl", Player.actualAnimationName);
			Assert.DoesNotContain("footstep", Output);
		}

		[Fact]
		public void DanceBarIdleRule()
		{
			Unlock("1,0,0,0");
			Do("frames 2", "call player EnterDanceBarOnWatchVideo", "frames 230");
			Assert.Equal(Pedestrian.cPedState.idle, Player.pedState);
			// after a brief move, 200 still frames don't start dancing but 60 more do.
			Do("axis Joystick_Vertical 0.6", "frames 5", "axis Joystick_Vertical 0", "frames 200");
			Assert.Equal(Pedestrian.cPedState.idle, Player.pedState);
			Do("frames 60");
			Assert.Equal(Pedestrian.cPedState.dancing, Player.pedState);
			Do("axis Joystick_Vertical 0.6", "frames 5", "axis Joystick_Vertical 0", "press ChangeWeapon", "frames 1", "release ChangeWeapon", "frames 400");
			Assert.Equal(Pedestrian.cPedState.idle, Player.pedState);
		}

		[Fact]
		public void EnteringTheDanceBarGetsThePlayerOutOfTheCar()
		{
			Do("frames 2", "set player EnteringTheCar true", "frames 60");
			Assert.True(Player.IdleInCar);
			Do("call player EnterDanceBarOnWatchVideo", "frames 30");
			Assert.False(Player.IdleInCar);
			Assert.True(Shown("BaseBallBat") && Shown("danceBarInterior"));
			Assert.True(Vector3.Distance(new Vector3(100, 0, 100), Player.transform.position) < 0.01f);
		}

		[Fact]
		public void InteractionNeedsFacingThePerson()
		{
			Do("frames 2");
			// the walker is 2 units toward negative z, so only the turn to yaw 180 makes it faced;
			// at 5 units it is too far.
			Place("walker", 0, -2, 0);
			Do("frames 5");
			Assert.False(Shown("PeopleButton") || Ped("walker").isPlayerNearBy);
			Player.transform.rotation = Quaternion.Euler(0, 180, 0);
			Do("frames 5");
			Assert.True(Shown("PeopleButton") && Ped("walker").isPlayerNearBy);
			Place("walker", 0, -5);
			Do("frames 5");
			Assert.False(Shown("PeopleButton") || Ped("walker").isPlayerNearBy);
		}

		[Fact]
		public void NpcFightRanges()
		{
			Place("walker", 30, -30);
			Place("woman", 0, 35);
			Do("frames 2", "call woman TurnToKillingState", "frames 50");
			Assert.Equal(Pedestrian.cPedState.idle, Ped("woman").pedState);
			// at 35 units the woman neither fights nor moves; ToString compares within its printed
			// precision.
			Assert.Equal(new Vector3(0, 0, 35).ToString(), Ped("woman").transform.position.ToString());
			Place("woman", 0, 1.5f);
			Do("call woman TurnToKillingState", "call player DisableOnDamage", "frames 5");
			Assert.Equal(Pedestrian.cAIState.peace, Ped("woman").AIState);
		}
	}
}
