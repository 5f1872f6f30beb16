// Example host: builds in code the scene and prefabs that the Unity project would hold, with blank placeholders for
// art and sound clips. Private [SerializeField] fields are set through reflection, as Unity's loader sets them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using ZENVOVIK;
using Object = UnityEngine.Object;

namespace Example
{
	/// <summary>
	/// The lookup tables are filled by Make and MakePedestrian as objects are built.
	/// </summary>
	public class Scene
	{
		/// <summary>
		/// Keyed by the name given to MakePedestrian. The host's call and set commands find
		/// pedestrians here.
		/// </summary>
		public readonly Dictionary<string, Pedestrian> pedestrians = new Dictionary<string, Pedestrian>();
		/// <summary>
		/// When two objects share a name, the one built last is kept. For example, "Weapons" ends
		/// as the police's, because it is made after the player's.
		/// </summary>
		public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

		/// <summary>
		/// This is set in BuildManagers and read by every MakePedestrian, so the managers must be
		/// built before any pedestrian.
		/// </summary>
		private GameObject m_BloodPrefab;

		public Pedestrian Player => pedestrians["player"];

		public static Scene Build()
		{
			var scene = new Scene();
			scene.BuildScene();
			return scene;
		}

		private void BuildScene()
		{
			// The ground box spans y from -1 to 0, so its top is at y = 0.
			Box(Make("Ground", null, Vector3.zero, "Ground"), new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400), false);
			//the water lies in the ground, its top level with the ground's
			Box(Make("WaterDetector", null, new Vector3(-60, 0, 0)), new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20), false);
			// Three props are placed at x = -20, -15 and -10 along z = 20. Each is tagged with its
			// own name.
			float propX = -20;
			foreach (string prop in new[] { "RoadProps", "MetalProps", "BoxProps" })
			{
				Box(Make(prop, null, new Vector3(propX, 0, 20), prop), new Vector3(0, 0.5f, 0), Vector3.one, false);
				propX += 5;
			}

			// The managers come first. The lines below read statics such as
			// MainManager.MAIN_MANAGER and WeaponManager.WEAPON_MANAGER, which the managers' Awake
			// sets when the components are added, and MakePedestrian needs m_BloodPrefab.
			BuildManagers();
			// BuildBuilding returns the interior. For the gun store that is the object at
			// (-100,0,100), while its enter trigger stands on the street near (-30,0,30).
			GameObject gunShop = BuildBuilding("gunStore", InteractionButtonType.GunStore, new Vector3(-30, 0, 30), new Vector3(-100, 0, 100));
			GameObject danceBar = BuildBuilding("danceBar", InteractionButtonType.DanceBar, new Vector3(-30, 0, -30), new Vector3(100, 0, 100));
			// The rooftop has no separate interior, so its returned root is not kept.
			BuildBuilding("rooftop", InteractionButtonType.Building, new Vector3(30, 0, 30), Vector3.zero);
			MainManager.MAIN_MANAGER.gunShop = gunShop;
			MainManager.MAIN_MANAGER.danceBar = danceBar;
			// objects["danceBar"] is the building's root, so the tag goes on the root and not on
			// the returned "danceBarInterior".
			objects["danceBar"].tag = "DanceBar";

			// The car's solid box is wrapped by a child trigger, 6 × 2 × 8 and tagged
			// "VehicleArea", that can be entered around it.
			GameObject car = Make("car", null, new Vector3(10, 0, -10), "Vehicle");
			car.AddComponent<GenericVehicle>().controllableType = cControllableType.car;
			Box(car, new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4), false);
			Box(Make("VehicleArea", car.transform, Vector3.zero, "VehicleArea"), new Vector3(0, 1, 0), new Vector3(6, 2, 8), true);
			// A 4 × 2 × 4 trigger wraps a solid fuel tank, and both are tagged "BlastTrigger".
			GameObject blast = Make("blastPoint", null, new Vector3(-10, 0, -10), "BlastTrigger");
			Box(blast, new Vector3(0, 1, 0), new Vector3(4, 2, 4), true);
			Box(Make("fuelTank", blast.transform, Vector3.zero, "BlastTrigger"), new Vector3(0, 1, 0), new Vector3(1, 2, 1), false);

			// The player is the only pedestrian built without AI. It becomes the main character.
			Pedestrian player = MakePedestrian("player", false, Pedestrian.cVisualType.male, null, Vector3.zero);
			MainManager.MAIN_MANAGER.mainCharacter = player;
			MakePedestrian("walker", true, Pedestrian.cVisualType.male, null, new Vector3(10, 0, 10));
			MakePedestrian("woman", true, Pedestrian.cVisualType.female, null, new Vector3(-10, 0, 10));
			// The police pedestrian is the one that is armed and allowed to shoot. It holds a copy
			// of the Rifle under Weapons/WeaponsContainer.
			Pedestrian police = MakePedestrian("police", true, Pedestrian.cVisualType.male, null, new Vector3(20, 0, -20));
			police.AICanShoot = true;
			police.weaponState = Pedestrian.cWeaponState.armed;
			Transform container = Make("WeaponsContainer", Make("Weapons", police.transform, new Vector3(0.3f, 1.3f, 0.4f)).transform, Vector3.zero).transform;
			// The search by name reaches any depth, so it finds the "Rifle" child that MakeWeapon
			// put under the weapons prefab.
			Transform rifle = Object.Instantiate(WeaponManager.WEAPON_MANAGER.weaponsPrefab.transform.GetTransformInChildsByName("Rifle"));
			rifle.parent = container;
			rifle.localPosition = Vector3.zero;
			// The dancers are parented to the dance bar interior, which is made inactive. They
			// stay inactive in the hierarchy, and "show" marks them hidden, until that interior is
			// activated.
			MakePedestrian("dancer", true, Pedestrian.cVisualType.danceBarFemale, danceBar.transform, new Vector3(100, 0, 106));
			MakePedestrian("dancer2", true, Pedestrian.cVisualType.danceBarMale, danceBar.transform, new Vector3(104, 0, 106));
		}

		private void BuildManagers()
		{
			GameObject managers = Make("Managers", null, Vector3.zero);
			MainManager main = managers.AddComponent<MainManager>();
			main.HospitalSpawnPoint = Make("HospitalSpawnPoint", null, new Vector3(0, 0, -10)).transform;

			GameObject canvas = Make("Canvas", null, Vector3.zero);
			UIManager ui = managers.AddComponent<UIManager>();
			// There is one screen under Canvas for each ScreenType name, in enum order, so index i
			// is the screen that UIManager.ToggleScreen shows for value i. Only GameUI starts
			// active, and the "UI" tag lets the host's Shown list them.
			Set(ui, "m_Screens", Array.ConvertAll(Enum.GetNames<ScreenType>(), screen => Make(screen, canvas.transform, Vector3.zero, "UI", screen == "GameUI")));
			// The GunStore component goes on the "GunStore" screen just made. The building named
			// "gunStore" is a different key, because dictionary keys here are case-sensitive.
			ui.GunStore = objects["GunStore"].AddComponent<GunStore>();
			ui.BloodController = canvas.AddComponent<BloodController>();
			// The blood overlay starts hidden. BloodController shows it for a moment.
			Set(ui.BloodController, "m_BloodOverlay", Make("BloodOverlay", canvas.transform, Vector3.zero, "UI", false));

			InputManager input = managers.AddComponent<InputManager>();
			Transform buttons = Make("InteractionButtons", canvas.transform, Vector3.zero).transform;
			Transform subButtons = Make("SubInteractionButtons", canvas.transform, Vector3.zero).transform;
			// The buttons follow enum order, so element 5 is "GunStoreButton" for
			// InteractionButtonType.GunStore = 5, as InputManager indexes them. All start hidden
			// and tagged "UI".
			Set(input, "m_InteractionButtons", Array.ConvertAll(Enum.GetNames<InteractionButtonType>(), button => Make(button + "Button", buttons, Vector3.zero, "UI", false)));
			Set(input, "m_SubInteractionButtons", Array.ConvertAll(Enum.GetNames<InteractionType>(), button => Make(button + "Button", subButtons, Vector3.zero, "UI", false)));
			// This button sits directly under Canvas, active and tagged "UI". So the host's
			// "screens" line lists it beside GameUI.
			input.goToDanceBarButton = Make("GoToDanceBarButton", canvas.transform, Vector3.zero, "UI");

			WeaponManager weapons = managers.AddComponent<WeaponManager>();
			weapons.weaponsPrefab = EngineLoop.Prefab("WeaponsPrefab");
			// The rifle fires every 0.2 s, and its bullets deal 50 damage at speed 30.
			MakeWeapon(weapons.weaponsPrefab, WeaponType.Rifle, 0.2f, 50, 30);
			MakeWeapon(weapons.weaponsPrefab, WeaponType.Grenade, 1.0f, 100, 10);
			MakeWeapon(weapons.weaponsPrefab, WeaponType.Bazooka, 2.0f, 100, 20);
			// The manual weapon gets a kinematic body, a 2 m trigger that starts disabled, and a
			// PedestrianKiller with its default values.
			weapons.ManualWeaponPrefab = EngineLoop.Prefab("ManualWeapon");
			weapons.ManualWeaponPrefab.AddComponent<Rigidbody>().isKinematic = true;
			Box(weapons.ManualWeaponPrefab, Vector3.zero, new Vector3(2, 2, 2), true).enabled = false;
			weapons.ManualWeaponPrefab.AddComponent<PedestrianKiller>();
			// The hand sprite is also the gun image's first sprite, so "show" prints "HandSprite"
			// until a weapon sprite replaces it.
			weapons.handSprite = new Sprite { name = "HandSprite" };
			weapons.gunImage = Make("GunImage", canvas.transform, Vector3.zero).AddComponent<Image>();
			weapons.gunImage.sprite = weapons.handSprite;
			m_BloodPrefab = EngineLoop.Prefab("Blood");

			// Adding MissionManager sets MISSION_MANAGER in Awake, which the next line uses. The
			// swim and jetpack sources each loop a clip of their own.
			Set(managers.AddComponent<MissionManager>(), "m_SwimSound", Source(managers, "swim"));
			Set(MissionManager.MISSION_MANAGER, "m_JetpackSound", Source(managers, "jetpack"));
			PedestrianManager pedestrianManager = managers.AddComponent<PedestrianManager>();
			Set(pedestrianManager, "m_FemaleScreams", new[] { Clip("femaleScream1"), Clip("femaleScream2") });
			Set(pedestrianManager, "m_MaleScreams", new[] { Clip("maleScream1"), Clip("maleScream2") });
			SoundManager sound = managers.AddComponent<SoundManager>();
			// The sound manager's source has no clip of its own; SoundManager plays its clips as
			// one-shots.
			Set(sound, "m_AudioSource", Source(managers, null));
			Set(sound, "m_PropsClip", Clip("props"));
			Set(sound, "m_MetalClip", Clip("metal"));
			Set(sound, "m_BoxClip", Clip("box"));
		}

		/// <summary>
		/// The weapon object is named after its type, which is how the search by "Rifle" finds it.
		/// Each weapon gets its own bullet prefab: tagged "Bullet", with no gravity, a 0.5 m
		/// trigger, and a PedestrianKiller carrying this damage and speed.
		/// </summary>
		private void MakeWeapon(GameObject container, WeaponType type, float timeBetweenShoots, float damage, float speed)
		{
			GenericWeapon weapon = Make(type.ToString(), container.transform, Vector3.zero).AddComponent<GenericWeapon>();
			weapon.type = type;
			weapon.timeBetweenShoots = timeBetweenShoots;
			weapon.gunSprite = new Sprite { name = type + "Sprite" };
			weapon.bulletPrefab = EngineLoop.Prefab(type + "Bullet");
			weapon.bulletPrefab.tag = "Bullet";
			weapon.bulletPrefab.AddComponent<Rigidbody>().useGravity = false;
			Box(weapon.bulletPrefab, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), true);
			PedestrianKiller killer = weapon.bulletPrefab.AddComponent<PedestrianKiller>();
			killer.damage = damage;
			killer.speed = speed;
		}

		//a building with its enter trigger on the street, and where it has an interior, the interior far away
		//with the exit trigger behind the enter point and the gun store's purchase trigger in front of it
		private GameObject BuildBuilding(string name, InteractionButtonType type, Vector3 street, Vector3 inside)
		{
			GameObject root = Make(name, null, street);
			Building building = root.AddComponent<Building>();
			Set(building, "m_Type", type);
			// The enter trigger stands 6 m in front of the root (local z = -6) and the exit point
			// 9 m, so the player leaves 3 m past the trigger.
			Box(Make("EnterBuilding", root.transform, new Vector3(0, 0, -6), "EnterBuilding"), new Vector3(0, 1, 0), new Vector3(2, 2, 2), true);
			Set(building, "m_ExitPoint", Make("ExitPoint", root.transform, new Vector3(0, 0, -9)).transform);
			GameObject interior = root;
			// The rooftop has no interior. Its solid 10 × 20 × 10 box makes its top at y = 20,
			// where the enter point is placed.
			if (type == InteractionButtonType.Building)
			{
				//the roof is 20 m up
				Box(root, new Vector3(0, 10, 0), new Vector3(10, 20, 10), false);
				Set(building, "m_EnterPoint", Make("EnterPoint", root.transform, new Vector3(0, 20, 0)).transform);
			}
			else
			{
				// The interior's local position is inside - street, so its world position is
				// inside. The interior starts inactive.
				interior = Make(name + "Interior", root.transform, inside - street, "Untagged", false);
				Set(building, "m_EnterPoint", Make("EnterPoint", interior.transform, Vector3.zero).transform);
				// The exit trigger is a child of the root, not of the interior, and sits 4 m
				// behind the enter point. For the gun store that is world (-100,0,96).
				Box(Make("ExitBuilding", root.transform, inside - street + new Vector3(0, 0, -4), "ExitBuilding"), new Vector3(0, 1, 0), new Vector3(2, 2, 2), true);
			}
			if (type == InteractionButtonType.GunStore)
			{
				// The purchase trigger is a child of the interior, 4 m in front of the enter point
				// (world (-100,0,104) for the gun store). It starts inactive until
				// Building.TogglePurchaseTrigger shows it.
				GameObject purchase = Make("Purchase", interior.transform, new Vector3(0, 0, 4), "Purchase", false);
				Box(purchase, new Vector3(0, 1, 0), new Vector3(2, 2, 2), true);
				Set(building, "m_PurchaseTrigger", purchase);
			}
			Set(building, "m_Interior", interior);
			// For the rooftop, interior is still the root.
			return interior;
		}

		//the same body, bones and parts for the player and the NPCs; the player's bones are named "mixamorig:"
		private Pedestrian MakePedestrian(string name, bool ai, Pedestrian.cVisualType visualType, Transform parent, Vector3 position)
		{
			// The root is made at local zero and tagged "HumanArea" for AI or "Player" for the
			// player. An AI's position is used only by Resurrect at the end.
			GameObject g = Make(name, parent, Vector3.zero, ai ? "HumanArea" : "Player");
			string bone = ai ? "" : "mixamorig:";
			Box(g, new Vector3(0, 0.9f, 0), new Vector3(0.6f, 1.8f, 0.6f), false);
			g.AddComponent<Rigidbody>();
			g.AddComponent<NavMeshAgent>();
			g.AddComponent<SmoothMouseLook>();
			PedestrianSound sound = g.AddComponent<PedestrianSound>();
			Set(sound, "m_AudioSource", Source(g, null));
			// There is one clip per AudioType name, in enum order, because PedestrianSound indexes
			// clips by the enum's value.
			Set(sound, "m_Clips", Array.ConvertAll(Enum.GetNames<ZENVOVIK.AudioType>(), Clip));
			Set(sound, "m_FootStep", Clip("footstep"));

			Transform pedBase = Make("PedBase", g.transform, Vector3.zero).transform;
			pedBase.gameObject.AddComponent<Animator>();
			pedBase.gameObject.AddComponent<PedestrianAnimator>();
			// The player's bones carry the prefix, for example "mixamorig:RightHand", while the
			// AI's are plain "RightHand".
			Transform spine1 = Make(bone + "Spine1", pedBase, new Vector3(0, 1, 0)).transform;
			Transform spine2 = Make(bone + "Spine2", spine1, new Vector3(0, 0.3f, 0)).transform;
			Make(bone + "LeftHand", spine2, new Vector3(-0.3f, 0.1f, 0.3f));
			Make(bone + "RightHand", spine2, new Vector3(0.3f, 0.1f, 0.3f));
			Make(bone + "RightFoot", Make(bone + "RightLeg", pedBase, new Vector3(0.15f, 0.5f, 0)).transform, new Vector3(0, -0.45f, 0.3f));
			Make("WaterSplash", g.transform, Vector3.zero);

			Pedestrian pedestrian = g.AddComponent<Pedestrian>();
			pedestrian.weAreAI = ai;
			pedestrian.visualType = visualType;
			// The normal focus starts at the same place as the main focus. The shooting focus is
			// closer and to the right.
			pedestrian.mainFocus = Make("MainFocus", g.transform, new Vector3(0, 1.8f, -3)).transform;
			pedestrian.mainFocusNormal = Make("MainFocusNormal", g.transform, new Vector3(0, 1.8f, -3)).transform;
			pedestrian.mainFocusShooting = Make("MainFocusShooting", g.transform, new Vector3(0.5f, 1.6f, -2)).transform;
			Set(pedestrian, "m_InteractionRaycast", Make("InteractionRaycast", g.transform, new Vector3(0, 1.2f, 0)).transform);
			Set(pedestrian, "m_InteractionRaycastDistance", 2.5f);
			Set(pedestrian, "m_LookRotationSpeed", 5.0f);
			// This needs m_BloodPrefab, which is set in BuildManagers.
			Set(pedestrian, "m_Blood", m_BloodPrefab.transform);
			if (ai)
			{
				// Only the AI gets this 6 × 2 × 6 "HumanArea" trigger around it.
				Box(Make("HumanArea", g.transform, Vector3.zero, "HumanArea"), new Vector3(0, 1, 0), new Vector3(6, 2, 6), true);
				pedestrian.Resurrect(position);
			}
			else
			{
				Make("Generic", g.transform, Vector3.zero);
				Make("Weapons", g.transform, new Vector3(0.3f, 1.3f, 0.4f));
				GameObject bat = Make("BaseBallBat", g.transform, new Vector3(0, 1, 0.7f));
				// The bat's trigger starts disabled, and its PedestrianKiller deals 25 damage.
				Box(bat, Vector3.zero, new Vector3(0.3f, 0.3f, 1), true).enabled = false;
				PedestrianKiller batKiller = bat.AddComponent<PedestrianKiller>();
				batKiller.damage = 25;
				Set(pedestrian, "m_BaseBallBat", bat);
			}
			// A second pedestrian with the same name replaces the first in the table.
			pedestrians[name] = pedestrian;
			return pedestrian;
		}

		/// <summary>
		/// The object is parented before its local position is set, so the position is relative to
		/// the parent. It is registered in objects under its name, where a later duplicate replaces
		/// it.
		/// </summary>
		private GameObject Make(string name, Transform parent, Vector3 position, string tag = "Untagged", bool active = true)
		{
			var g = new GameObject(name) { tag = tag };
			g.transform.parent = parent;
			g.transform.localPosition = position;
			g.SetActive(active);
			objects[name] = g;
			return g;
		}

		/// <summary>
		/// Each call adds another collider, so one object can carry several.
		/// </summary>
		private static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool trigger)
		{
			BoxCollider box = g.AddComponent<BoxCollider>();
			box.center = center;
			box.size = size;
			box.isTrigger = trigger;
			return box;
		}

		private static AudioClip Clip(string name)
		{
			return new AudioClip { name = name };
		}

		private static AudioSource Source(GameObject g, string loopClip)
		{
			AudioSource source = g.AddComponent<AudioSource>();
			// A null loopClip leaves the source with no clip and not looping.
			source.clip = loopClip == null ? null : Clip(loopClip);
			source.loop = loopClip != null;
			return source;
		}

		//as Unity's loader sets serialized fields
		private static void Set(object target, string field, object value)
		{
			// Only instance fields declared non-public on the target's own runtime type are
			// searched. A misspelt name makes GetField return null, and the call then throws.
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}
	}
}
