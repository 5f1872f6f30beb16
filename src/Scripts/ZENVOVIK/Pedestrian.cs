/*
 * Drives one humanoid character, either the player (weAreAI false) or a navmesh NPC, through a
 * per-frame state machine. Each Update clears and refills the action flags from input or AI logic
 * in CheckActions, advances the weapon state, picks an Animator state name from pedState and the
 * current weapon type, and hands it to CrossFadeAnimation. It then syncs the agent, collider,
 * rigidbody, hand hitboxes and timers. Start must run GetBasics and Load first, because Update
 * uses their component and bone fields without checks. Hit applies damage and handles AI reactions
 * and death. For the player, triggers and a forward raycast toggle interaction buttons and pick
 * the nearby NPC held in m_AIPedestrian.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace ZENVOVIK
{
	//pedestrian + policeman
	public class Pedestrian : GenericControllable
	{
		////PUBLIC VARIABLES//
		public bool weAreAI = true;

		/// <summary>
		/// Dance-bar types send Update to UpdateDanceBar instead of the normal state machine; the
		/// type also chooses the Hit reaction and the scream clip.
		/// </summary>
		public Pedestrian.cVisualType visualType;

		//if we can shoot this entity will try to do it!
		public bool forcePunchFight = false;

		//AI oponent vars
		public string actualAnimationName = "vincent@idlenormal";
		/// <summary>
		/// Reset to zero early in each Update and written to PedBase.localPosition near its end, so
		/// only swimming can offset the model for a frame.
		/// </summary>
		private Vector3 PedBaseLocalPositionOffset = Vector3.zero;
		/// <summary>
		/// Added to Spine2 in LateUpdate on top of the animated pose. While armed, z follows the
		/// vertical touchpad axis within ±30 (±15 in FPS mode); unarmed, it eases back to zero.
		/// </summary>
		private Vector3 spine2Rotation = Vector3.zero;
		/// <summary>
		/// Starts at 100. AI loses damage/resistance per hit, the player loses 0.1×damage; for
		/// example, a 75-damage punch on an AI with resistance 1 leaves 25.
		/// </summary>
		public float life = 100.0f;
		public float resistance = 1.0f;
		/// <summary>
		/// A killing melee AI chases only inside this range; Hit raises it to 999999, so a wounded
		/// AI pursues from any distance.
		/// </summary>
		public float detectionDistance = 30;
		/// <summary>
		/// peace makes an AI wander or flee; killing makes it attack the main character.
		/// </summary>
		public Pedestrian.cAIState AIState;
		public Pedestrian.cWeaponState weaponState;

		//OTHER STUFF OF INTEREST
		private PedestrianSpawner linkedSpawner; //anti duplication link for spawners
		/// <summary>
		/// Read and written by spawners; this class only stores it.
		/// </summary>
		public PedestrianSpawner LinkedSpawner { get => linkedSpawner; set { linkedSpawner = value; } }

		//MAIN 4 COMPONENTS
		private Transform PedBase;
		/// <summary>
		/// Filled once by GetBasics. The Animator sits on the PedBase child, and the other
		/// components sit on this object.
		/// </summary>
		private Animator mainAnimator;
		private NavMeshAgent mainAgent;
		private Rigidbody mainRigidBody;
		private Collider mainCollider;
		private SmoothMouseLook smoothMouseLook;
		/// <summary>
		/// Only looked up for the player. LateUpdate reaches it through UpdateInteraction only when
		/// weAreAI is false.
		/// </summary>
		private PedestrianAnimator m_PedestrianAnimator;

		//करेक्टर स्टेट्स

		//animation vars
		private Vector3 basePosition;

		/// <summary>
		/// Last destination given to the NavMeshAgent, or the spawn point after Resurrect.
		/// </summary>
		private Vector3 targetPosition;

		//business states
		public Pedestrian.cPedState pedState;

		/// <summary>
		/// Speed chosen by the AI logic. Update forces it to 0 while hit or attacking, then copies
		/// it to the agent.
		/// </summary>
		private float actualAgentSpeed;

		/// <summary>
		/// When set, a peace AI keeps picking a point 4 units directly away from the main character
		/// and runs there at speed 4.
		/// </summary>
		[HideInInspector]
		public bool triyingToScape = false;
		/// <summary>
		/// Cleared at the start of each ChangeStateIfNeededForAI and set only when a melee killer
		/// is inside detectionDistance; CheckAIControls issues attacks only while it is true.
		/// </summary>
		private bool AICanAttack;

		//ANIMATION HELPER
		private Quaternion m_OriginalRotation;
		/// <summary>
		/// Bone names differ by rig: AI uses bare names and the player uses the "mixamorig:"
		/// prefix. Original local rotations are saved so Respawn and death can undo the added
		/// rotation.
		/// </summary>
		private Transform Spine2;
		private Quaternion Spine2OriginalRotation;
		private Transform Spine1;
		/// <summary>
		/// Three-point z curve 0→15→0 built in Load, restarted on each shot and advanced in
		/// UpdateMainFocus, giving Spine1 a short twist that LateUpdate applies.
		/// </summary>
		private GenericSplineFunction spine1ExtraRotationSpline;
		private Quaternion Spine1OriginalRotation;
		private Transform WaterSplash;
		/// <summary>
		/// Computed only for AI, once per Update, before the AI state logic reads it.
		/// </summary>
		private float distanceToMainCharacter;
		/// <summary>
		/// Counts down every Update. A shot needs it at or below 0 and resets it to
		/// CurrentWeapon.timeBetweenShoots.
		/// </summary>
		private float weaponAttackTimer;
		private Transform Weapons;

		////CONTROLLABLE VARS////

		//all ai references
		//shooting AI
		public bool AICanShoot = false;

		//was shot, hit
		private bool receivingShoot;
		/// <summary>
		/// True from the start of a melee attack until UpdateAttack sees the clip end. While true
		/// it blocks movement and zeroes agent speed.
		/// </summary>
		private bool attacking;
		/// <summary>
		/// Set to 0.1 on each frame of contact with the WaterDetector and decremented per Update,
		/// so Swimming stays true about 0.1 s after contact ends.
		/// </summary>
		private float swimmingCounter;

		//in car vars
		private bool openCarDoor;
		private bool enteringTheCar;
		private bool leavingTheCar;

		//weapons
		private bool weHaveAHandWeapon;
		/// <summary>
		/// Chooses the punch variant: 0 for the main-hand hitbox, 1 for the secondary, 2 for the
		/// kick. It is rerolled when an attack clip ends.
		/// </summary>
		private int actualInteractiveAnimation = 0;

		/// <summary>
		/// m_InsideCar lasts one frame; Update turns it into m_IdleInCar as soon as it picks the
		/// in-car idle clip.
		/// </summary>
		private bool m_InsideCar;
		private bool m_IdleInCar;
		int cullCounter;

		//only for AI controlled
		private List<GenericWeapon> weaponList = new List<GenericWeapon>();

		/// <summary>
		/// CurrentWeapon indexes weaponList with this directly, so the list must hold that index
		/// wherever the armed code reads CurrentWeapon.
		/// </summary>
		private int actualWeaponIndex;
		/// <summary>
		/// Hitbox objects made from ManualWeaponPrefab on the hands and right foot. Their colliders
		/// are enabled only during attack frames.
		/// </summary>
		private Transform ManualWeaponMain;
		private Transform ManualWeaponSecondary;
		/// <summary>
		/// Seconds spent in the current melee attack for each hitbox; they reset to 0 on any frame
		/// without an attack.
		/// </summary>
		private float counterForManualWeaponMain;
		private float counterForManualWeaponSecondary;
		private bool weCanDoManualAttackNow = false;
		private Transform m_ManualRightLeg;
		private float m_CounterRightLeg;

		//jetpack
		private Transform JetPack;
		/// <summary>
		/// Together with the JetPack transform, it gates all jetpack movement, tilt and sound.
		/// </summary>
		private bool JetPackEnabled = false;
		/// <summary>
		/// Advanced while the jetpack is on and restarted when it is off. Its point, scaled by 0.1,
		/// becomes the PedBase hover offset in LateUpdate.
		/// </summary>
		private GenericSplineFunction jetpackMovementSpline;

		//controlsaction
		private bool actionForward = false;
		private bool actionBackward = false;
		private bool actionLeft = false;
		private bool actionRight = false;
		private bool actionRun = false;
		private bool actionChangeWeapon = false;
		private bool actionUseHands = false;
		private bool actionJetPackUp = false;
		private bool actionChangeJetPackState = false;
		private bool actionAttack1 = false;

		//CROSSHAIR STUFF
		private float FPSCameraStabilizationCounter = 1; //amount para ir midiendo si gastas demasiado

		//jetpack

		private float jetpackSpeedMultiplier = 1.0f;

		//jetpack inclination
		private Vector3 pedBaseRotation = Vector3.zero;

		/// <summary>
		/// Set in Start by the non-AI instance. Hit and ChangeStateIfNeededForAI dereference it, so
		/// the player's Start must run before any AI dies or chases.
		/// </summary>
		public static Pedestrian MAIN_PEDESTRIAN = null;

		/// <summary>
		/// Set by trigger areas: 2.5 inside a HumanArea, 1.5 inside a VehicleArea or BlastTrigger.
		/// </summary>
		[SerializeField] private float m_InteractionRaycastDistance;
		/// <summary>
		/// Origin for both the forward interaction ray and the downward ground ray in GroundCheck.
		/// </summary>
		[SerializeField] private Transform m_InteractionRaycast;
		/// <summary>
		/// The player's melee prop. It is shown while unarmed and hidden while armed, in a car or
		/// dead.
		/// </summary>
		[SerializeField] private GameObject m_BaseBallBat;

		/// <summary>
		/// Gates RaycastInteractionObjects; trigger stay sets it and trigger exit clears it.
		/// </summary>
		private bool m_IsInisdeInteractingArea = false;
		/// <summary>
		/// True while an interaction clip plays; Update clears it once the clip passes 0.99.
		/// </summary>
		private bool m_IsInteracting = false;

		//interaction variables
		private bool m_ActionTouch = false;
		private bool m_ActionSlap = false;
		private bool m_ActionKick = false;
		private bool m_ActionKiss = false;
		private bool m_EnterExitBuilding = false;
		private bool m_IsInteractingWithHuman = false;
		private bool m_DanceRequest = false;
		private bool m_IsTimerBomb = false;
		private bool m_IsShowMiddleFinger = false;
		/// <summary>
		/// Written by GroundCheck. While false, movement is blocked and pedState stays falling.
		/// </summary>
		private bool m_IsGrounded = false;
		/// <summary>
		/// Seconds spent falling over non-ocean ground that is 10–100 units below; more than 1
		/// second sets m_IsSuicide.
		/// </summary>
		private float m_GroundTimer = 0;
		/// <summary>
		/// While set, pedState stays falling. The first Ground collision calls Hit for 1000 damage
		/// and clears it.
		/// </summary>
		private bool m_IsSuicide = false;
		private bool m_IsPlayerInsideDanceBar = false;
		private bool m_IsIdle = false;
		/// <summary>
		/// Seconds the player has stood idle and unarmed in the dance bar; at 5 the player starts
		/// dancing.
		/// </summary>
		private float m_DanceIdleTime = 0;
		/// <summary>
		/// Set when the player first takes a hit with no mission active, so the provoke line plays
		/// once; an AI kill clears it.
		/// </summary>
		[HideInInspector]
		public bool firstAttack = false;
		/// <summary>
		/// Building remembered from the EnterBuilding trigger; EnterDanceBar uses it once and
		/// clears it.
		/// </summary>
		private Building m_DanceBar;
		/// <summary>
		/// Remembered on entering a gun store, so the exit trigger can teleport out and then clear
		/// it.
		/// </summary>
		private Building m_GunStore;
		[HideInInspector]
		public bool purchasingGun = false;


		private PedestrianSound m_PedestrianSound;

		/// <summary>
		/// Set on an NPC by the player's interaction ray; it makes the NPC stop and face the
		/// player.
		/// </summary>
		[HideInInspector]
		public bool isPlayerNearBy = false;
		private Pedestrian m_Player;
		/// <summary>
		/// The NPC currently under the player's interaction ray. Each hit on something else clears
		/// it and clears that NPC's isPlayerNearBy.
		/// </summary>
		private Pedestrian m_AIPedestrian;
		/// <summary>
		/// Slerp factor multiplied by deltaTime; 0 disables turning toward the player or back to
		/// the original rotation.
		/// </summary>
		[SerializeField] private float m_LookRotationSpeed = 0;
		/// <summary>
		/// Makes ChangeAIReaction act once per targeted NPC. It is reset when a new NPC is picked
		/// or an NPC dies.
		/// </summary>
		private bool m_AIStateChanged = false;
		[SerializeField]
		private Transform m_Blood;

		//counter to duration in states
		private float counterInStates = 1.0f;

		//AI and animation states
		//based on fg animator controller name convention
		//used to TURN ON/OFF MECHANIMS ANIMATIONS STATES
		public enum cAIState
		{
			peace,
			killing
		}

		//mostly for AI AND MECHANIM's ANIMATIONS
		public enum cPedState
		{
			idle,
			walkingForward,
			walkingBackward,
			running,
			runningFromUs,
			strafeLeft,
			strafeRight,
			reloading,
			falling,
			dancing
		}

		//TURN ON/OFF MECHANIMS ANIMATIONS BOOLEAN STATE /
		//ONLY USED TO ATTACK ANIMATIONS AND KNOW IF IM ARMED IN MY MECHANIM STATE MACHINE
		//IS NOT USED TO KNOW IF I CAN DO USE HANDS THINGS
		//OR TO KNOW IF I HAVE EQUIPPED OR NOT A WEAPON.
		//USE IMPLEMENTED ARMED VARIABLE FOR THAT.
		public enum cWeaponState
		{
			notArmed,
			armed,
			arming,
			reloading,
			disarming,
			shooting
		}

		/// <summary>
		/// Also passed to the pedestrian manager to choose the scream clip on death.
		/// </summary>
		public enum cVisualType
		{
			male,
			female,
			danceBarFemale,
			danceBarMale
		}

		/////////////////////////////////////////////////////
		private void FixedUpdate()
		{
			// Only the player casts the interaction ray, and only on physics steps.
			if (!weAreAI)
			{
				RaycastInteractionObjects();
			}
		}
		#region Unity Events

		// Use this for initialization
		private void Start()
		{
			// The non-AI instance registers itself as MAIN_PEDESTRIAN before anything else runs.
			if (!weAreAI)
			{
				//main pedestrian im controlling is me
				MAIN_PEDESTRIAN = this;
				////deactivate gun at start.
				if (MainDefines.FPS_CAMERA)
				{
					// FPS mode keeps the player armed; Update sets this again every frame.
					weaponState = Pedestrian.cWeaponState.armed;
				}
			}

			// Config must exist before RetrieveWeaponList reads the unlocked-weapon flags below.
			ConfigSaver.LoadIfNotExists();

			//all comps.
			GetBasics();

			// Ragdoll limbs stay inactive while alive; death or DieForcefully turns them on.
			BasicFunctions.DesactivateChildsRigidBody(this.transform);
			// AI bodies are kinematic and moved by the NavMeshAgent; the player is moved by
			// rigidbody velocity in CheckActions.
			mainRigidBody.isKinematic = weAreAI;
			mainCollider.enabled = true;

			// Does nothing if something already called Load before Start.
			Load(this.transform.position);
			if (!weAreAI)
			{
				// Needs the WeaponsContainer that LoadWeapons cloned during Load just above.
				RetrieveWeaponList();
			}
			m_PedestrianSound = GetComponent<PedestrianSound>();
			// Respawn and the dance-bar NPCs turn back to this rotation.
			m_OriginalRotation = transform.rotation;
		}

		/// <summary>
		/// Makes Load run once per instance, whoever calls it first.
		/// </summary>
		private bool needToBeLoaded = true;

		public void Load(Vector3 pos)
		{
			if (needToBeLoaded)
			{
				needToBeLoaded = false;
				//init used splines
				spine1ExtraRotationSpline = new GenericSplineFunction();
				// Control points for the recoil curve: rest, 15 on z, then back to rest.
				spine1ExtraRotationSpline.AddPoint(new Vector3(0, 0, 0));
				spine1ExtraRotationSpline.AddPoint(new Vector3(0, 0, 15));
				spine1ExtraRotationSpline.AddPoint(new Vector3(0, 0, 0), true);

				LoadWeapons();
				// Runs after LoadWeapons; it has no effect if Start or Resurrect already found
				// PedBase.
				GetBasics();
			}
		}

		private void OnCollisionStay(Collision col)
		{
			// Matched by collider name, not tag; each frame of contact keeps Swimming true.
			if (col.collider.name == "WaterDetector")
			{
				swimmingCounter = 0.1f;
			}

			// Ends a fall the player entered through GroundCheck, once the player lands on a
			// Ground-tagged collider.
			if (col.collider.CompareTag("Ground") && !weAreAI && m_IsSuicide && alive)
			{
				pedState = cPedState.idle;
				// Speed 5 passes Hit's threshold of 2, and the player loses 0.1×1000 = 100 life,
				// so a player at full health dies. The sound plays only if Hit returned true.
				if (Hit(transform.position, 5, 1000, true, true, false, false, "Suicide"))
				{
					m_PedestrianSound.PlayAudio(AudioType.FallFromBuilding);
					m_IsSuicide = false;
				}
			}
		}
		#endregion Unity Events

		#region Custom Methods
		/// <summary>
		/// Makes a peace AI flee on its next state update.
		/// </summary>
		public void Scare()
		{
			triyingToScape = true;
		}
		#endregion Custom Methods

		#region Open Car Door Getter Setter
		public bool OpenCarDoor
		{
			get { return openCarDoor; }
			set { openCarDoor = value; }
		}
		#endregion

		#region Entering the Car Getter Setter
		public bool EnteringTheCar
		{
			get { return enteringTheCar; }
			set { enteringTheCar = value; }
		}
		#endregion

		public bool LeavingTheCar { get => leavingTheCar; set => leavingTheCar = value; }

		private int ammo = 100;

		/// <summary>
		/// Reading truncates the float life, so 99.9 reads as 99.
		/// </summary>
		public int Life { get => (int)life; set => this.life = value; }

		/// <summary>
		/// Returns the private counter, which starts at 100.
		/// </summary>
		public int Ammo => ammo;

		private void RetrieveWeaponList()
		{
			// Fills the list only once and only when a Weapons child exists.
			if (Weapons && weaponList.Count <= 0)
			{
				// Finds the container that LoadWeapons cloned from the weapon prefab.
				var child = Weapons.GetTransformInChildsByName("WeaponsContainer");
				foreach (Transform item in child.transform)
				{
					weaponList.Add(item.gameObject.GetComponent<GenericWeapon>());
				}

				for (int i = 0; i < weaponList.Count; i++)
				{
					// Unlock flags follow the container's child order, so listOfUnlockedWeapons
					// needs at least as many entries as there are weapons.
					if (ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedWeapons[i] == 1)
					{
						weaponList[i].isUnlocked = true;
					}

					// Every weapon, locked or not, is registered with the gun store UI.
					UIManager.Instance.GunStore.SetWeapon(weaponList[i]);
				}
			}
		}

		private void LoadWeapons()
		{
			// With forcePunchFight set, no weapons load and weaponList stays empty, so the
			// character only fights by hand.
			if (!forcePunchFight)
			{
				//ai
				if (weAreAI && AICanShoot)
				{
					// Shooting AI use the WeaponsContainer already inside their prefab, and their
					// weapons are added straight into weaponList.
					Weapons = this.transform.
						GetTransformInChildsByName("Weapons");
					var child = Weapons.GetTransformInChildsByName("WeaponsContainer");
					if (child)
					{
						foreach (Transform item in child.transform)
						{
							weaponList.Add(item.gameObject.GetComponent<GenericWeapon>());
						}
					}
				}
				else
				{
					// This branch also runs for AI that cannot shoot. It clones the whole weapon
					// prefab under any Weapons child.
					Weapons = this.transform.GetTransformInChildsByName("Weapons");
					if (Weapons)
					{
						//cloning weapon manager prefab for weapons but only for main character, since it's using the entire list of weapons
						GameObject g = Instantiate(WeaponManager.WEAPON_MANAGER.weaponsPrefab);
						g.transform.parent = Weapons;
						g.transform.localScale = Vector3.one;
						g.transform.localPosition = Vector3.zero;
						g.transform.localRotation = Quaternion.identity;
						// Renamed so RetrieveWeaponList can find the clone by name.
						g.name = "WeaponsContainer";
					}
				}
			}
		}

		private void GetBasics()
		{
			// The PedBase lookup guards the whole method, so repeated calls from Start, Load and
			// Resurrect cost nothing.
			if (!PedBase)
			{
				PedBase = this.transform.GetTransformInChildsByName("PedBase");
				mainAnimator = PedBase.GetComponent<Animator>();
				mainAgent = this.GetComponent<NavMeshAgent>();
				mainRigidBody = this.GetComponent<Rigidbody>();
				mainCollider = this.GetComponent<Collider>();
				smoothMouseLook = this.GetComponent<SmoothMouseLook>();
				if (!weAreAI)
				{
					// Only the player gets an OutfitController and a PedestrianAnimator reference.
					PedBase.gameObject.AddComponent<OutfitController>();
					m_PedestrianAnimator = PedBase.GetComponent<PedestrianAnimator>();

					//sensitivity setting
					if (PlayerPrefs.GetFloat("Sensitivity") <= 0)
					{
						// A missing or non-positive preference becomes 1, which UpdateSensitivity
						// halves to 0.5.
						PlayerPrefs.SetFloat("Sensitivity", 1);
					}

					UpdateSensitivity();
				}

				//ANIMATION STUFFS
				if (weAreAI)
				{
					Spine2 = this.transform.GetTransformInChildsByName("Spine2");
				}
				else
				{
					Spine2 = this.transform.GetTransformInChildsByName("mixamorig:Spine2");
				}
				// Saved before LateUpdate starts adding rotation, so Respawn can restore the pose.
				Spine2OriginalRotation = Spine2.localRotation;
				if (weAreAI)
				{
					Spine1 = this.transform.GetTransformInChildsByName("Spine1");
				}
				else
				{
					Spine1 = this.transform.GetTransformInChildsByName("mixamorig:Spine1");
				}
				Spine1OriginalRotation = Spine1.localRotation;
				//swimming stuff
				WaterSplash = this.transform.GetTransformInChildsByName("WaterSplash");
				if (WaterSplash)
				{
					// Hidden until CheckManualControls sees forward movement while swimming.
					WaterSplash.gameObject.SetActive(false);
				}

				//agent
				mainAgent.angularSpeed = 200;
				// CheckAIControls allows a melee attack within this distance plus 0.5, that is 1.5
				// units.
				mainAgent.stoppingDistance = 1;

				//basemove
				this.mainAgent.baseOffset = MainDefines.PEDESTRIANS_BASE_OFFSET;

				// Reuses a ManualWeapon already in the hierarchy; otherwise one is created on the
				// left hand.
				ManualWeaponMain = this.transform.GetTransformInChildsByName("ManualWeapon");
				if (!ManualWeaponMain)
				{
					Transform leftHand = null;

					if (weAreAI)
					{
						leftHand = this.transform.GetTransformInChildsByName("LeftHand");
					}
					else
					{
						leftHand = this.transform.GetTransformInChildsByName("mixamorig:LeftHand");
					}

					if (leftHand)
					{
						GameObject ManualWeapon = Instantiate(WeaponManager.WEAPON_MANAGER.ManualWeaponPrefab);
						ManualWeapon.name = "ManualWeapon";
						ManualWeapon.transform.parent = leftHand.transform;
						ManualWeapon.transform.localPosition = Vector3.zero;
						ManualWeapon.transform.localRotation = Quaternion.identity;

						// AI hitboxes deal 75 per hit, the player's deal 10.
						ManualWeapon.GetComponent<PedestrianKiller>().damageRandomSplitter = 3;
						if (weAreAI)
						{
							ManualWeapon.GetComponent<PedestrianKiller>().damage = 75;
						}
						else
						{
							ManualWeapon.GetComponent<PedestrianKiller>().damage = 10;
						}
						ManualWeapon.GetComponent<PedestrianKiller>().speed = 2;
						ManualWeapon.GetComponent<PedestrianKiller>().weAreAI = weAreAI;

						// The field now points at the new hitbox rather than the hand.
						ManualWeaponMain = ManualWeapon.transform;
					}
				}

				// Same setup as the main hitbox, but on the right hand.
				ManualWeaponSecondary = this.transform.GetTransformInChildsByName("ManualWeaponSecondary");
				if (!ManualWeaponSecondary)
				{
					Transform rightHand = null;

					if (weAreAI)
					{
						rightHand = this.transform.GetTransformInChildsByName("RightHand");
					}
					else
					{
						rightHand = this.transform.GetTransformInChildsByName("mixamorig:RightHand");
					}
					if (rightHand)
					{
						// This local shadows the field; the field is assigned through this below.
						GameObject ManualWeaponSecondary = Instantiate(WeaponManager.WEAPON_MANAGER.ManualWeaponPrefab);
						ManualWeaponSecondary.name = "ManualWeaponSecondary";
						ManualWeaponSecondary.transform.parent = rightHand.transform;
						ManualWeaponSecondary.transform.localPosition = Vector3.zero;
						ManualWeaponSecondary.transform.localRotation = Quaternion.identity;

						ManualWeaponSecondary.GetComponent<PedestrianKiller>().damageRandomSplitter = 3;
						if (weAreAI)
						{
							ManualWeaponSecondary.GetComponent<PedestrianKiller>().damage = 75;
						}
						else
						{
							ManualWeaponSecondary.GetComponent<PedestrianKiller>().damage = 10;
						}
						ManualWeaponSecondary.GetComponent<PedestrianKiller>().speed = 2;
						ManualWeaponSecondary.GetComponent<PedestrianKiller>().weAreAI = weAreAI;

						this.ManualWeaponSecondary = ManualWeaponSecondary.transform;
					}
				}

				if (weAreAI)
				{
					// The RightLeg bone only has to exist; the hitbox is attached to the
					// animator's RightFoot bone.
					m_ManualRightLeg = this.transform.GetTransformInChildsByName("RightLeg");
				}
				else
				{
					m_ManualRightLeg = this.transform.GetTransformInChildsByName("mixamorig:RightLeg");
				}

				if (m_ManualRightLeg != null)
				{
					// GetBoneTransform needs a humanoid avatar on the PedBase Animator.
					var boneTransform = mainAnimator.GetBoneTransform(HumanBodyBones.RightFoot);
					var legJoint = boneTransform.transform;
					if (legJoint)
					{
						GameObject ManualWeaponLeg = Instantiate(WeaponManager.WEAPON_MANAGER.ManualWeaponPrefab);
						ManualWeaponLeg.name = "ManualRightLeg";
						ManualWeaponLeg.transform.parent = legJoint.transform;
						ManualWeaponLeg.transform.localPosition = Vector3.zero;
						ManualWeaponLeg.transform.localRotation = Quaternion.identity;

						ManualWeaponLeg.GetComponent<PedestrianKiller>().damageRandomSplitter = 3;
						if (weAreAI)
						{
							ManualWeaponLeg.GetComponent<PedestrianKiller>().damage = 75;
						}
						else
						{
							ManualWeaponLeg.GetComponent<PedestrianKiller>().damage = 10;
						}
						ManualWeaponLeg.GetComponent<PedestrianKiller>().speed = 2;
						ManualWeaponLeg.GetComponent<PedestrianKiller>().weAreAI = weAreAI;

						// The leg field now holds the hitbox rather than the leg bone.
						this.m_ManualRightLeg = ManualWeaponLeg.transform;
					}
				}

				// If either hand hitbox is marked handWeapon, UpdateAttack uses the throw clip
				// instead of punches.
				if (ManualWeaponMain && ManualWeaponMain.GetComponent<PedestrianKiller>() &&
					ManualWeaponMain.GetComponent<PedestrianKiller>().handWeapon)
				{
					weHaveAHandWeapon = true;
				}

				if (ManualWeaponSecondary && ManualWeaponSecondary.GetComponent<PedestrianKiller>() &&
					ManualWeaponSecondary.GetComponent<PedestrianKiller>().handWeapon)
				{
					weHaveAHandWeapon = true;
				}
			}
		}

		#region Late Update

		/// <summary>
		/// LateUpdate runs after the Animator has posed the bones, so these Rotate calls add onto
		/// the animated pose each frame.
		/// </summary>
		private void LateUpdate()
		{
			if (alive)
			{
				if (!weAreAI)
				{
					UpdateInteraction();

					//ANIMATION/////////
					Spine2.Rotate(spine2Rotation);
					Spine1.Rotate(spine1ExtraRotationSpline.GetActualPoint());
					//ANIMATION/////////

					// jetpackinclination
					if (JetPack && JetPackEnabled && !Swimming)
					{
						MissionManager.MISSION_MANAGER.PlayJetpackSound(actionJetPackUp, JetPackEnabled);
						// Hover bob while the jetpack is on; 0.1 scales the spline's point down.
						PedBase.localPosition = 0.1f * jetpackMovementSpline.GetActualPoint();
					}

					if (!JetPackEnabled)
					{
						// Still called with the jetpack off, so the jetpack sound can be stopped.
						MissionManager.MISSION_MANAGER.PlayJetpackSound(actionJetPackUp, JetPackEnabled);
					}
				}
			}
		}

		/// <summary>
		/// Pedestrians have no activation check; the override is empty.
		/// </summary>
		public override void CheckActivation()
		{
		}
		#endregion Late Update

		#region Update

		#region Custom Methods
		////map//////
		//exclusive method to create pedestrians at runtime or at scene load
		//make im alive
		//can be used to make pedestrians come back from a pool

		//no pooling at all, old method based on instantiate and destroy.
		//this method is called only from the mission manager when creating new pedestrians
		public void Resurrect(Vector3 p)
		{
			// The agent is disabled before the move, so the teleport is not snapped or pathed by
			// the NavMesh, and enabled again after.
			GetBasics();
			mainAgent.enabled = false;
			transform.position = p;
			mainAgent.enabled = true;
			// basePosition is the centre of the ±20-unit wander box that peace AI use.
			basePosition = p;
			targetPosition = p;
			BasicFunctions.DesactivateChildsRigidBody(transform);
			mainRigidBody.isKinematic = weAreAI;
			mainCollider.enabled = true;
			mainAnimator.enabled = true;
			pedState = cPedState.idle;
			AIState = cAIState.peace;
			triyingToScape = false;
			alive = true;
			life = 100.0f;
		}

		public void TurnToKillingState()
		{
			// A dead pedestrian stays in its current AIState.
			if (GetAlive())
			{
				AIState = cAIState.killing;
			}
		}

		public void UpdateSensitivity()
		{
			// Mouse-look sensitivity is half the stored preference; the stored value 1 gives 0.5.
			smoothMouseLook.sensitivity = PlayerPrefs.GetFloat("Sensitivity") / 2;
		}

		#endregion Custom Methods

		private void Update()
		{
			// Nothing updates until a main manager and a main character exist.
			if (MainManager.MAIN_MANAGER && MainManager.MAIN_MANAGER.mainCharacter)
			{
				if (visualType == cVisualType.danceBarFemale
					|| visualType == cVisualType.danceBarMale)
				{
					// Dance-bar NPCs use their own short loop and skip all the movement, weapon
					// and car logic below.
					UpdateDanceBar();
				}
				else
				{
					bool AIIsOnNavmesh = true;
					if (weAreAI)
					{
						distanceToMainCharacter =
							Vector3.Distance(transform.position,
							MainManager.MAIN_MANAGER.mainCharacter.transform.position);
						// The AI state logic below runs only while the agent is active and on the
						// NavMesh, since SetDestination needs that.
						AIIsOnNavmesh = (mainAgent.isOnNavMesh && mainAgent.isActiveAndEnabled);

						if (AICanShoot)
						{
							CheckToShootPlayer();
						}
					}

					// Runs first so that every later step sees this frame's action flags and
					// weapon state.
					CheckActions();

					//fps camera torret mode
					if (!weAreAI)
					{
						if (MainDefines.FPS_CAMERA)
						{
							weaponState = cWeaponState.armed;
						}
					}

					PedBaseLocalPositionOffset = Vector3.zero;

					// Maps pedState and weapon type to an Animator state name; nothing is chosen
					// while idling in a car.
					if (AIIsOnNavmesh && !m_IdleInCar)
					{
						switch (pedState)
						{
							case cPedState.idle:
								// Only idle, walkingForward, running and runningFromUs call the AI
								// logic, so an AI's movement decisions come from these branches.
								ChangeStateIfNeededForAI();
								// CurrentWeapon is read only when armed, so weaponList must be
								// non-empty in that state.
								if (weaponState == cWeaponState.armed && !CurrentWeapon.inUse)
								{
									switch (CurrentWeapon.type)
									{
										case WeaponType.Rifle:
											actualAnimationName = "Rifle_Idle";
											m_IsIdle = false;
											break;

										case WeaponType.Grenade:
											actualAnimationName = "vincent@idlenormal";
											m_IsIdle = false;
											break;

										case WeaponType.Bazooka:
											actualAnimationName = "RocketLauncherIdle";
											m_IsIdle = false;
											break;
									}
								}
								else if (weaponState == cWeaponState.notArmed)
								{
									if (!weAreAI)
									{
										m_BaseBallBat.GetComponent<Collider>().enabled = false;
									}
									actualAnimationName = "vincent@idlenormal";
									m_IsIdle = true;
								}
								break;

							case cPedState.walkingForward:
								ChangeStateIfNeededForAI();
								m_IsIdle = false;
								if (weaponState == cWeaponState.armed)
								{
									// Any movement clears inUse, ending the grenade throw lock.
									CurrentWeapon.inUse = false;
									switch (CurrentWeapon.type)
									{
										case WeaponType.Rifle:
											actualAnimationName = "Rifle_WalkFwdLoop";
											break;

										case WeaponType.Grenade:
											actualAnimationName = "walking 0";
											break;

										case WeaponType.Bazooka:
											actualAnimationName = "Rifle_WalkFwdLoop";
											break;
									}
								}
								else if (weaponState == cWeaponState.notArmed)
								{
									actualAnimationName = "walking 0";
								}
								break;

							case cPedState.walkingBackward:
								m_IsIdle = false;
								if (weaponState == cWeaponState.armed)
								{
									CurrentWeapon.inUse = false;
									switch (CurrentWeapon.type)
									{
										case WeaponType.Rifle:
											actualAnimationName = "Rifle_WalkBwdLoop 0";
											break;

										case WeaponType.Grenade:
											actualAnimationName = "RunBackward";
											break;

										case WeaponType.Bazooka:
											actualAnimationName = "Rifle_WalkBwdLoop 0";
											break;
									}
								}
								else if (weaponState == cWeaponState.notArmed)
								{
									actualAnimationName = "RunBackward";
								}
								break;

							case cPedState.running:
								ChangeStateIfNeededForAI();
								m_IsIdle = false;
								if (weaponState == cWeaponState.armed)
								{
									CurrentWeapon.inUse = false;
									switch (CurrentWeapon.type)
									{
										case WeaponType.Rifle:
											actualAnimationName = "Rifle_RunFwdLoop";
											break;

										case WeaponType.Grenade:
											actualAnimationName = "RunForward";
											break;

										case WeaponType.Bazooka:
											actualAnimationName = "Rifle_RunFwdLoop";
											break;
									}
								}
								else if (weaponState == cWeaponState.notArmed)
								{
									actualAnimationName = "RunForward";
								}
								break;

							case cPedState.strafeLeft:
								m_IsIdle = false;
								if (weaponState == cWeaponState.armed)
								{
									CurrentWeapon.inUse = false;
									switch (CurrentWeapon.type)
									{
										case WeaponType.Rifle:
											actualAnimationName = "Rifle_StrafeLeftLoop";
											break;

										case WeaponType.Grenade:
											actualAnimationName = "strafeLeft";
											break;

										case WeaponType.Bazooka:
											actualAnimationName = "Rifle_StrafeLeftLoop";
											break;
									}
								}
								else if (weaponState == cWeaponState.notArmed)
								{
									actualAnimationName = "strafeLeft";
								}
								break;

							case cPedState.strafeRight:
								m_IsIdle = false;
								if (weaponState == cWeaponState.armed)
								{
									CurrentWeapon.inUse = false;
									switch (CurrentWeapon.type)
									{
										case WeaponType.Rifle:
											actualAnimationName = "Rifle_StrafeRightLoop";
											break;

										case WeaponType.Grenade:
											actualAnimationName = "strafeRight";
											break;

										case WeaponType.Bazooka:
											actualAnimationName = "Rifle_StrafeRightLoop";
											break;
									}
								}
								else if (weaponState == cWeaponState.notArmed)
								{
									actualAnimationName = "strafeRight";
								}
								break;

							// A fleeing armed pedestrian reuses the rifle strafe-left clip.
							case cPedState.runningFromUs:
								m_IsIdle = false;
								ChangeStateIfNeededForAI();
								if (weaponState == cWeaponState.armed)
								{
									CurrentWeapon.inUse = false;
									switch (CurrentWeapon.type)
									{
										case WeaponType.Rifle:
											actualAnimationName = "Rifle_StrafeLeftLoop";
											break;

										case WeaponType.Grenade:
											actualAnimationName = "running";
											break;

										case WeaponType.Bazooka:
											actualAnimationName = "Rifle_StrafeLeftLoop";
											break;
									}
								}
								else if (weaponState == cWeaponState.notArmed)
								{
									actualAnimationName = "running";
								}
								break;
							case cPedState.falling:
								m_IsIdle = false;
								actualAnimationName = "Falling";
								break;

							case cPedState.dancing:
								m_IsIdle = true;
								actualAnimationName = "Dancing";
								break;
						}

						///jetpackinclination
						if (JetPack)
						{
							// The jetpack overrides the clip with an idle pose whenever it is
							// flying or more than 4 units above ground.
							bool jetPackGotHigh = false;

							if (JetPackEnabled && !Swimming)
							{
								if (actionForward && weaponState != cWeaponState.armed)
								{
									//increase the movement jetpackSpeed
									jetpackSpeedMultiplier += 0.5f * Time.deltaTime;
									if (jetpackSpeedMultiplier >= 10)
									{
										jetpackSpeedMultiplier = 10;
									}

									if (jetpackSpeedMultiplier >= 10)
									{
										pedBaseRotation.x += 60 * Time.deltaTime;
										if (pedBaseRotation.x >= 60)
										{
											pedBaseRotation.x = 60;
										}
									}
								}
								else
								{
									//decrease the movement jetpackSpeed
									if (actionBackward)
									{
										//do not decrease inclination
										jetpackSpeedMultiplier = 1;
									}
									else
									{
										// Without input, speed decays 1 per second back to 1;
										// holding backward snaps it to 1.
										jetpackSpeedMultiplier -= 1 * Time.deltaTime;
										if (jetpackSpeedMultiplier <= 1)
										{
											jetpackSpeedMultiplier = 1;
										}
									}

									// Tilt falls back at 120°/s to 0 whenever not pushing forward.
									pedBaseRotation.x -= 120 * Time.deltaTime;
									if (pedBaseRotation.x <= 0)
									{
										pedBaseRotation.x = 0;
									}
								}
								//set animation
								jetPackGotHigh = true;
							}
							else
							{
								pedBaseRotation.x -= 120 * Time.deltaTime;
								if (pedBaseRotation.x <= 0)
								{
									pedBaseRotation.x = 0;
								}

								// With the jetpack off, the multiplier drops 13 per second, so
								// movement returns to normal speed almost at once.
								jetpackSpeedMultiplier -= 13 * Time.deltaTime;
								if (jetpackSpeedMultiplier <= 1)
								{
									jetpackSpeedMultiplier = 1;
								}
							}

							//ground test
							RaycastHit hit = new RaycastHit();
							// Counts as high when the ground straight below is more than 4 units
							// away; nothing below leaves the flag as it was.
							if (Physics.Raycast(JetPack.transform.position, -Vector3.up, out hit))
							{
								if (hit.distance > 4)
								{
									jetPackGotHigh = true;
								}
							}

							if (jetPackGotHigh)
							{
								//set animation
								if (weaponState == cWeaponState.armed && !CurrentWeapon.inUse)
								{
									switch (CurrentWeapon.type)
									{
										case WeaponType.Rifle:
											actualAnimationName = "Rifle_Idle";
											break;

										case WeaponType.Grenade:
											actualAnimationName = "vincent@idlenormal";
											break;

										case WeaponType.Bazooka:
											actualAnimationName = "Rifle_Idle";
											break;
									}
								}
								else if (weaponState == cWeaponState.notArmed)
								{
									actualAnimationName = "vincent@idlenormal";
								}
							}
						}
					}

					//root motion violates crossplatformcontroller actions that need to raycast
					mainAnimator.applyRootMotion = false;

					//CHECK FOR ATTACK EXIT
					bool wasAttackigLastFrame = attacking;
					//CHECK IF ITS ENTERING THE CAR - HAVE TO OVERRIDE ANIMATION//
					if (openCarDoor || leavingTheCar || enteringTheCar || m_InsideCar || m_IdleInCar)
					{
						var stateInfo = mainAnimator.GetCurrentAnimatorStateInfo(0);
						// Across this file, a layer-0 normalizedTime above 0.99 means the current
						// clip has finished.
						if (stateInfo.normalizedTime > 0.99f)
						{
							if (enteringTheCar)
							{
								// Only when the entering clip ends does the character count as
								// inside, hiding the gun or bat.
								m_InsideCar = true;
								if (weaponState == cWeaponState.armed)
								{
									CurrentWeapon.gameObject.SetActive(false);
								}
								else
								{
									m_BaseBallBat.SetActive(false);
								}
							}

							openCarDoor = false;
							enteringTheCar = false;
						}

						if (openCarDoor)
						{
							actualAnimationName = "OpenLeftCar";
							m_IsIdle = false;
						}

						if (enteringTheCar)
						{
							actualAnimationName = "InLeftCar";
							m_IsIdle = false;
						}

						if (leavingTheCar)
						{
							m_IdleInCar = false;
							m_IsIdle = false;
							actualAnimationName = "OutLeftCar";
							// Leaving ends halfway through OutLeftCar; the bomb and finger buttons
							// then return.
							if (stateInfo.IsName("OutLeftCar") && (stateInfo.normalizedTime > 0.5f))
							{
								leavingTheCar = false;
								InputManager.INPUT_MANAGER.ToggleSubInteractionButton(InteractionType.PlantTimerBomb, true);
								InputManager.INPUT_MANAGER.ToggleSubInteractionButton(InteractionType.ShowMiddleFinger, true);
								m_IsInisdeInteractingArea = true;
							}

							if (weaponState == cWeaponState.armed)
							{
								CurrentWeapon.gameObject.SetActive(true);
							}
							else
							{
								m_BaseBallBat.SetActive(true);
							}
						}

						// m_InsideCar lasts one frame. It switches to m_IdleInCar, turns off
						// on-foot interactions and shows the vehicle button.
						if (m_InsideCar)
						{
							actualAnimationName = "IdleInCar";
							m_IsIdle = false;
							m_InsideCar = false;
							m_IdleInCar = true;
							m_IsInisdeInteractingArea = false;
							InputManager.INPUT_MANAGER.ToggleSubInteractionButton(InteractionType.PlantTimerBomb, false);
							InputManager.INPUT_MANAGER.ToggleSubInteractionButton(InteractionType.ShowMiddleFinger, false);
							InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.Vehicle, true);
						}
					}
					else
					{
						//RECIEVING A SHOOT ANIM
						if (receivingShoot)
						{
							// receivingShoot clears when the hit clip finishes; until then the
							// agent speed stays 0.
							if (mainAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
							{
								receivingShoot = false;
							}
							m_IsIdle = false;
							// The Die clip plays only if life already reached 0 during the
							// reaction.
							if (life > 0)
							{
								actualAnimationName = "Rifle_Hit_L_2";
							}
							else
							{
								actualAnimationName = "Die";
							}
						}

						if (Swimming)
						{
							// Swimming forces the character unarmed every frame.
							weaponState = cWeaponState.notArmed;
							if (actionForward)
							{
								actualAnimationName = "Swim_Crawl";
								// Lifts the model by 1 while swimming forward.
								PedBaseLocalPositionOffset = 1 * Vector3.up;
							}

							else
							{
								// Floating bobs between −0.2 and −0.3, because PingPong of
								// 0.1·time over 0.1 rises for 1 s and falls for 1 s.
								PedBaseLocalPositionOffset =
									(-0.2f - Mathf.PingPong(0.1f * Time.time, 0.1f)) * Vector3.up;
							}
						}

						else if (attacking)
						{
							// Melee clip selection; the attack ends only inside UpdateAttack.
							UpdateAttack(); // I HAVE TO USE THIS ONE.
						}
						else if (m_IsInteracting)
						{
							m_IsIdle = false;
							switch (interactionType)
							{
								case InteractionType.PlantTimerBomb:
									actualAnimationName = "PlantBombWIthGun";
									break;

								case InteractionType.ShowMiddleFinger:
									actualAnimationName = "FingerWithGun";
									break;

								case InteractionType.Slap:
									actualAnimationName = "SlapWithGun";
									break;

								case InteractionType.None:
									break;
							}
							// Any interaction restarts the dance-idle timer.
							m_DanceIdleTime = 0;
							// Passes the interaction on to the targeted NPC, which may fight,
							// flee, be slapped or dance.
							ChangeAIReaction(interactionType);
							if (mainAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
							{
								m_IsInteracting = false;
								interactionType = InteractionType.None;
							}
						}
					}

					CrossFadeAnimation();

					//AGENT
					this.mainAgent.enabled = weAreAI && alive;
					// Agent speed is zeroed only for the agent; the player's rigidbody speed comes
					// from CheckActions.
					if (receivingShoot || attacking)
					{
						actualAgentSpeed = 0;
					}
					this.mainAgent.speed = actualAgentSpeed;

					if (!weAreAI)
					{
						// The player's mouse look runs only while it is the main character, alive
						// and not in a special camera. This overrides the value CheckActions set
						// earlier in the frame.
						smoothMouseLook.enabled = (
							MainManager.MAIN_MANAGER.mainCharacter.gameObject == this.gameObject
							&& !weAreAI && alive && !EnableSpecialCamera);
					}
					else
					{
						//FALSE TO AI!!!!!
						smoothMouseLook.enabled = false;
					}

					//FOCUS
					UpdateMainFocus();

					//WEAPON
					if (weaponState != cWeaponState.disarming && !m_IdleInCar)
					{
						// Only the selected weapon is shown, and only when not unarmed and alive.
						// Disarming skips this block, so the holstering clip keeps the weapon
						// visible.
						for (int i = 0; i < weaponList.Count; i++)
						{
							weaponList[i].gameObject.SetActive((i == actualWeaponIndex) &&
								(weaponState != cWeaponState.notArmed && GetAlive()));
						}

						//MANUAL WEAPONS
						if (weAreAI)
						{
							if (ManualWeaponMain)
							{
								// AI hand hitboxes show only while unarmed. Their colliders follow
								// whether the attack was running at the start of this frame.
								ManualWeaponMain.gameObject.SetActive(weaponState == cWeaponState.notArmed);
								// Counts time in the current punch; after 1 s (0.25 s for the
								// secondary hitbox) the manual-attack flag clears.
								if (wasAttackigLastFrame && actualInteractiveAnimation == 0)
								{
									counterForManualWeaponMain += Time.deltaTime;
									if (counterForManualWeaponMain >= 1.0f)
									{
										weCanDoManualAttackNow = false;
									}
								}
								else
								{
									counterForManualWeaponMain = 0;
									weCanDoManualAttackNow = false;
								}

								ManualWeaponMain.gameObject.GetComponent<Collider>().enabled = wasAttackigLastFrame;
							}

							if (ManualWeaponSecondary)
							{
								ManualWeaponSecondary.gameObject.SetActive(weaponState == cWeaponState.notArmed);
								if (wasAttackigLastFrame && actualInteractiveAnimation == 1)
								{
									counterForManualWeaponSecondary += Time.deltaTime;
									if (counterForManualWeaponSecondary >= 0.25f)
									{
										weCanDoManualAttackNow = false;
									}
								}
								else
								{
									counterForManualWeaponSecondary = 0;
									weCanDoManualAttackNow = false;
								}
								ManualWeaponSecondary.gameObject.GetComponent<Collider>().enabled = wasAttackigLastFrame;
							}

							if (m_ManualRightLeg)
							{
								m_ManualRightLeg.gameObject.SetActive(weaponState == cWeaponState.notArmed);
								if (wasAttackigLastFrame && actualInteractiveAnimation == 2)
								{
									m_CounterRightLeg += Time.deltaTime;
									if (m_CounterRightLeg >= 1.0f)
									{
										weCanDoManualAttackNow = false;
									}
								}
								else
								{
									m_CounterRightLeg = 0;
									weCanDoManualAttackNow = false;
								}
								m_ManualRightLeg.gameObject.GetComponent<Collider>().enabled = wasAttackigLastFrame;
							}
						}
						else if (m_BaseBallBat)
						{
							if (wasAttackigLastFrame && actualInteractiveAnimation == 0)
							{
								counterForManualWeaponMain += Time.deltaTime;
								if (counterForManualWeaponMain >= 1.0f)
								{
									// The player's bat collider is set from the attack flag only
									// after 1 s in the punch.
									m_BaseBallBat.GetComponent<Collider>().enabled = wasAttackigLastFrame;
									weCanDoManualAttackNow = false;
								}
							}
							else
							{
								counterForManualWeaponMain = 0;
								weCanDoManualAttackNow = false;
							}
						}
					}

					//JETPACK
					UpdateJetPack();

					// The capsule collider is off when dead, in a special camera or idling in a
					// car.
					mainCollider.enabled = alive && !EnableSpecialCamera && !m_IdleInCar;
					if (!weAreAI)
					{
						// The player's body turns kinematic when dead, in a special camera or
						// inside a car, so physics cannot push it.
						mainRigidBody.isKinematic = !alive || EnableSpecialCamera || m_IdleInCar || m_InsideCar;
					}
					// Applies this frame's swim offset; every other case writes zero.
					PedBase.localPosition = PedBaseLocalPositionOffset;

					//TIMERS
					counterInStates -= Time.deltaTime;
					// Timers count down without a floor, so they can go well below 0.
					weaponAttackTimer -= Time.deltaTime;
					swimmingCounter -= Time.deltaTime;
					if (!weAreAI)
					{
						if (MainDefines.FPS_CAMERA)
						{
							// After 1 s in FPS mode, the child named "Generic" is moved under
							// Weapons; this repeats every later frame.
							FPSCameraStabilizationCounter -= Time.deltaTime;
							if (FPSCameraStabilizationCounter <= 0)
							{
								var transf = BasicFunctions.GetTransformInChildsByName
								(this.transform, "Generic");
								transf.transform.parent = Weapons.transform;
							}
						}
					}

					if (!weAreAI && alive && !m_IdleInCar)
					{
						// Ground checks run only for a living player on foot.
						GroundCheck();
					}
				}
			}
		}

		/// <summary>
		/// Plays the chosen state. In FPS mode the player's body is held in a slowed walk or rifle
		/// idle pose.
		/// </summary>
		private void CrossFadeAnimation()
		{
			if (MainDefines.FPS_CAMERA && !weAreAI)
			{
				mainAnimator.speed = 0.1f;
				if (Swimming)
				{
					actualAnimationName = "walking";
				}
				else
				{
					actualAnimationName = "Rifle_Idle";
				}
				mainAnimator.Play(actualAnimationName);
			}
			else
			{
				if (Swimming)
				{
					// While swimming, an instant crossfade is requested every frame.
					mainAnimator.CrossFade(actualAnimationName, 0f);
				}
				else
				{
					//CROSSFADE == best solution!!
					var stateinfoMainAnim = mainAnimator.GetCurrentAnimatorStateInfo(0);
					// A crossfade starts only when no transition is running and the target state
					// differs. Repeated requests for the same clip would restart it.
					if (!mainAnimator.IsInTransition(0) && !stateinfoMainAnim.IsName(actualAnimationName))
					{
						mainAnimator.CrossFade(actualAnimationName, 0.02f);
					}
				}
			}
		}

		private void UpdateAttack()
		{
			if (mainAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
			{
				attacking = false;
				actualInteractiveAnimation = 0;
				//used straight in the animator
				int anim = UnityEngine.Random.Range(0, 100);
				if (anim < 10)
				{
					actualInteractiveAnimation = 0;
				} //if pedestrian do the right punch.
				else if (anim > 50)
				{
					actualInteractiveAnimation = 1;
				}
				else // if pedestrian do kick.
				{
					actualInteractiveAnimation = 2;
				}
			}
			/////////////////// Right Punch ///////////////////
			if (weHaveAHandWeapon)
			{
				// With a hand weapon, every attack uses the throw clip.
				actualAnimationName = "Rifle_Grenade_Throw_Far";
			}
			else
			{
				//if im using shooting ai blend stance with shooting pose
				//for pedestrian and police
				if (weAreAI && AICanShoot)
				{
					//do nothing
				}
				else
				{
					if (weAreAI)
					{
						if (alive)
						{
							switch (actualInteractiveAnimation)
							{
								//this animation is slow
								case 0:
									actualAnimationName = "vincent@standing left uppercut punch - loop";
									break;

								case 1:
									actualAnimationName = "vincent@a cross punch - loop";
									break;

								case 2:
									actualAnimationName = "kick";
									break;
							}
						}
					}
					else
					{
						// The player always uses the cross punch on the main hitbox.
						actualInteractiveAnimation = 0;
						actualAnimationName = "vincent@a cross punch - loop";
					}
				}

				if (!m_IsInteracting)
				{
					// A punch can trigger a held interaction such as slap or bomb.
					CheckInteraction();
				}
			}
		}

		/// <summary>
		/// Forwards the current interaction to the player's animator helper.
		/// </summary>
		protected override void UpdateInteraction()
		{
			m_PedestrianAnimator.UpdateInteraction(interactionType);
		}

		/// <summary>
		/// All in-game raycasting functions
		/// </summary>
		private void RaycastInteractionObjects()
		{
			// Casts only inside an interaction area, where triggers have set the ray length.
			if (m_IsInisdeInteractingArea && alive)
			{
				RaycastHit hit;

				if (Physics.Raycast(m_InteractionRaycast.position,
					m_InteractionRaycast.forward, out hit, m_InteractionRaycastDistance))
				{
					switch (hit.transform.tag)
					{
						case "HumanArea":
							// A HumanArea hit must carry a Pedestrian; its alive flag decides the
							// People button.
							Pedestrian hitObject = hit.transform.GetComponent<Pedestrian>();
							InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.People, hitObject.alive);
							switch (hitObject.visualType)
							{
								case cVisualType.male:
								case cVisualType.female:
									InputManager.INPUT_MANAGER.ToggleSubInteractionButton(InteractionType.Dance, false);
									break;

								case cVisualType.danceBarFemale:
								case cVisualType.danceBarMale:
									InputManager.INPUT_MANAGER.ToggleSubInteractionButton(InteractionType.Dance, true);
									break;
							}

							// Runs once per newly targeted NPC: it resets the reaction lock and
							// greets only a calm NPC that is not fleeing.
							if (m_AIPedestrian == null)
							{
								m_AIStateChanged = false;
								m_AIPedestrian = hit.transform.GetComponent<Pedestrian>();
								if (!m_AIPedestrian.triyingToScape && m_AIPedestrian.AIState == cAIState.peace)
								{
									m_AIPedestrian.PlayAudio(AudioType.PlayerNearBy);
								}
								m_AIPedestrian.isPlayerNearBy = true;
							}
							m_IsInteractingWithHuman = true;
							break;

						case "Vehicle":
						case "VehicleArea":
							// Helicopters and cycles hide the bomb and finger options; the other
							// controllable types show them.
							GenericVehicle hitVehicle = hit.transform.GetComponent<GenericVehicle>();
							if (hitVehicle != null)
							{
								switch (hitVehicle.controllableType)
								{
									case cControllableType.helicopter:
									case cControllableType.cycle:
										InputManager.INPUT_MANAGER.ToggleSubInteractionButton(InteractionType.PlantTimerBomb, false);
										InputManager.INPUT_MANAGER.ToggleSubInteractionButton(InteractionType.ShowMiddleFinger, false);
										break;

									case cControllableType.car:
									case cControllableType.motorcycle:
									case cControllableType.boat:
									case cControllableType.blastableObj:
										InputManager.INPUT_MANAGER.ToggleSubInteractionButton(InteractionType.PlantTimerBomb, true);
										InputManager.INPUT_MANAGER.ToggleSubInteractionButton(InteractionType.ShowMiddleFinger, true);
										break;
								}
							}
							InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.Vehicle, true);

							// Aiming away from a human releases the targeted NPC so it resumes its
							// own behaviour.
							if (m_AIPedestrian != null)
							{
								m_AIPedestrian.isPlayerNearBy = false;
								m_AIPedestrian = null;
							}

							m_IsInteractingWithHuman = false;
							break;

						case "BlastTrigger":
							InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.Blast, true);
							if (m_AIPedestrian != null)
							{
								m_AIPedestrian.isPlayerNearBy = false;
								m_AIPedestrian = null;
							}

							m_IsInteractingWithHuman = false;
							break;

						case "Untagged":
							// The None button toggle is the file's way of clearing the interaction
							// prompt.
							InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.None, false);
							if (m_AIPedestrian != null)
							{
								m_AIPedestrian.isPlayerNearBy = false;
								m_AIPedestrian = null;
							}

							m_IsInteractingWithHuman = false;
							break;
					}
				}
				else
				{
					InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.None, false);
					if (m_AIPedestrian != null)
					{
						m_AIPedestrian.isPlayerNearBy = false;
						m_AIPedestrian = null;
					}

					m_IsInteractingWithHuman = false;
				}
			}
		}

		private void OnTriggerEnter(Collider collider)
		{
			if (!weAreAI && alive)
			{
				switch (collider.tag)
				{
					// Entering a purchase trigger opens the gun store and hides the game UI.
					case "Purchase":
						purchasingGun = true;
						UIManager.Instance.ToggleScreen(ScreenType.GunStore, true);
						UIManager.Instance.ToggleScreen(ScreenType.GameUI, false);

						break;

					case "EnterBuilding":
					case "ExitBuilding":
						PlayAudio(AudioType.TriggerEnter);
						break;
				}
			}
		}

		private void OnTriggerStay(Collider collider)
		{
			if (!weAreAI && alive)
			{
				switch (collider.tag)
				{
					case "HumanArea":
						// Human areas use a longer 2.5 ray than vehicles and blast triggers, which
						// use 1.5.
						m_InteractionRaycastDistance = 2.5f;
						if (!m_IsInisdeInteractingArea)
						{
							m_IsInisdeInteractingArea = true;
						}
						break;

					case "VehicleArea":
						m_InteractionRaycastDistance = 1.5f;
						m_IsInisdeInteractingArea = true;
						break;

					case "EnterBuilding":
						// m_EnterExitBuilding lasts only the frames the button is held, so entry
						// happens while inside the trigger and pressing it.
						if (m_EnterExitBuilding)
						{
							Building building = collider.transform.parent.GetComponent<Building>();
							switch (building.Type)
							{
								case InteractionButtonType.Building:
									UIManager.Instance.ToggleScreen(ScreenType.FadeBG, true);
									building.ToggleBuilding(true);
									transform.position = building.EnterPosition;
									building.TogglePurchaseTrigger(true);
									// Counts rooftop entries in PlayerPrefs before reporting to
									// the games service.
									PlayerPrefs.SetInt("EnteredRoofTop", PlayerPrefs.GetInt("EnteredRoofTop") + 1);
									GPGSManager.Instance.EnteredRoofTop();
									break;

								case InteractionButtonType.GunStore:
									UIManager.Instance.ToggleScreen(ScreenType.FadeBG, true);
									building.ToggleBuilding(true);
									transform.position = building.EnterPosition;
									building.TogglePurchaseTrigger(true);
									m_GunStore = building;
									break;

								case InteractionButtonType.DanceBar:
									// The dance bar only shows an entry screen; EnterDanceBar,
									// called from outside, does the move.
									UIManager.Instance.ToggleScreen(ScreenType.DanceBarEntry, true);
									m_DanceBar = building;
									break;
							}
						}
						// The trigger's parent must hold a Building; its Type picks which button
						// is shown.
						InputManager.INPUT_MANAGER.ToggleInteractionButton
							(collider.transform.parent.GetComponent<Building>().Type, true);
						break;

					case "ExitBuilding":

						if (m_EnterExitBuilding)
						{
							UIManager.Instance.ToggleScreen(ScreenType.FadeBG, true);
							Building building = collider.transform.parent.GetComponent<Building>();
							switch (building.Type)
							{
								case InteractionButtonType.DanceBar:
									transform.position = building.ExitPosition;
									building.ToggleBuilding(false);
									m_IsPlayerInsideDanceBar = false;
									m_IsIdle = false;
									m_DanceIdleTime = 0;
									InputManager.INPUT_MANAGER.goToDanceBarButton.SetActive(true);
									break;

								case InteractionButtonType.GunStore:
									// Exiting a gun store uses the building remembered on entry,
									// then clears the purchase state.
									if (m_GunStore != null)
									{
										transform.position = m_GunStore.ExitPosition;
										building.ToggleBuilding(false);
										purchasingGun = false;
										m_GunStore = null;
									}
									break;
							}
						}

						InputManager.INPUT_MANAGER.ToggleInteractionButton
							(collider.transform.parent.GetComponent<Building>().Type, true);
						break;

					case "BlastTrigger":
						m_InteractionRaycastDistance = 1.5f;
						m_IsInisdeInteractingArea = true;
						break;

					case "Untagged":
						// Untagged triggers end the interaction area and hide every building,
						// vehicle, people and blast button.
						m_IsInisdeInteractingArea = false;
						InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.Vehicle, false);
						InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.People, false);
						InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.Building, false);
						InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.GunStore, false);
						InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.Restaurant, false);
						InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.Blast, false);
						break;
				}
			}
		}

		private void OnTriggerExit(Collider collider)
		{
			if (!weAreAI && alive)
			{
				// Leaving any trigger ends the interaction area before the tag-specific cleanup
				// below.
				m_IsInisdeInteractingArea = false;
				switch (collider.tag)
				{
					case "HumanArea":
						if (m_AIPedestrian != null)
						{
							m_AIPedestrian.isPlayerNearBy = false;
							m_AIPedestrian = null;
						}
						InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.People, false);
						break;

					case "Vehicle":
					case "VehicleArea":
						InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.Vehicle, false);
						break;

					case "EnterBuilding":
					case "ExitBuilding":
						InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.Building, false);
						PlayAudio(AudioType.TriggerExit);
						break;

					case "BlastTrigger":
						InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.Blast, false);
						break;

					case "Untagged":
						InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.Vehicle, false);
						InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.People, false);
						InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.Building, false);
						break;
				}
			}
		}

		private void OnCollisionEnter(Collision collision)
		{
			if (!weAreAI)
			{
				switch (collision.transform.tag)
				{
					// Prop impact sounds play only for the player.
					case "RoadProps":
						SoundManager.Instance.PlayPropsAudio();
						break;

					case "MetalProps":
						SoundManager.Instance.PlayMetalAudio();
						break;

					case "BoxProps":
						SoundManager.Instance.PlayBoxAudio();
						break;
				}
			}
		}

		public void EnterDanceBar()
		{
			// Needs m_DanceBar set by the dance-bar trigger. It is cleared afterwards, so a second
			// call does nothing.
			if (m_DanceBar != null)
			{
				// Forces the player out of any vehicle before teleporting inside.
				MainManager.MAIN_MANAGER.ExitVehilceForcefully();
				UIManager.Instance.ToggleScreen(ScreenType.FadeBG, true);
				m_DanceBar.ToggleBuilding(true);
				transform.position = m_DanceBar.EnterPosition;
				m_DanceBar.TogglePurchaseTrigger(true);
				m_IsPlayerInsideDanceBar = true;
				m_IsIdle = true;
				PlayerPrefs.SetInt("EnteredDanceBar", PlayerPrefs.GetInt("EnteredDanceBar") + 1);
				GPGSManager.Instance.EnteredDanceBar();
				AnalyticsManager.Instance.OnDanceBarEntry();
				m_DanceBar = null;
			}
		}

		public void EnterDanceBarOnWatchVideo()
		{
			if (m_DanceBar == null)
			{
				// Looks up the dance bar by tag when the player did not walk into its trigger.
				m_DanceBar = GameObject.FindGameObjectWithTag("DanceBar").GetComponent<Building>();
			}
			EnterDanceBar();
		}
		#endregion Update

		/// <summary>
		/// Called when player is nearby the NPC
		/// </summary>
		private void CheckPlayerNearBy()
		{
			if (alive)
			{
				// Stops in place and turns toward the main character in the horizontal plane only;
				// y is zeroed before LookRotation.
				actualAgentSpeed = 0;
				pedState = cPedState.idle;
				Vector3 lookDir = (MainManager.MAIN_MANAGER.mainCharacter.transform.position - transform.position).normalized;
				lookDir.y = 0;
				Quaternion lookRotation = Quaternion.LookRotation(lookDir);
				transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * m_LookRotationSpeed);
			}
		}

		private void CheckInteraction()
		{
			// Priority when several buttons are held: timer bomb, then middle finger, then slap,
			// then dance.
			if (m_IsTimerBomb)
			{
				interactionType = InteractionType.PlantTimerBomb;
				m_IsInteracting = true;
			}
			else if (m_IsShowMiddleFinger)
			{
				interactionType = InteractionType.ShowMiddleFinger;
				m_IsInteracting = true;
				PlayAudio(AudioType.Abuse);
			}
			else if (m_ActionSlap)
			{
				interactionType = InteractionType.Slap;
				m_IsInteracting = true;
				if (m_IsInteractingWithHuman)
				{
					PlayAudio(AudioType.Abuse);
				}
			}
			else if (m_DanceRequest)
			{
				interactionType = InteractionType.Dance;
				m_IsInteracting = true;
			}
		}

		public override void DisableOnDamage()
		{
			if (weAreAI)
			{
				// An AI with resistance 1 takes 100 and dies from full health; the player takes
				// 0.1×1000 = 100. Cash is given only for AI.
				if (Hit(transform.position, 5, 100, true, true, false, false, "Heavy Weapon"))
				{
				}
			}
			else
			{
				if (Hit(transform.position, 5, 1000, false, true, false, false, "Heavy Weapon"))
				{
				}
			}
		}

		/// <summary>
		/// Called by name through Invoke two seconds after a middle-finger gesture.
		/// </summary>
		private void ChangeAIState()
		{
			if (m_AIPedestrian != null)
			{
				switch (m_AIPedestrian.visualType)
				{
					case cVisualType.danceBarFemale:
					case cVisualType.danceBarMale:
						m_AIPedestrian.AIState = cAIState.killing;
						m_AIPedestrian = null;
						break;

					case cVisualType.male:
					case cVisualType.female:
						// Range(0, 100) as floats; values below 50 send the NPC into killing, the
						// rest make it flee.
						float chance = UnityEngine.Random.Range(0, 100);
						if (chance < 50)
						{
							m_AIPedestrian.AIState = cAIState.killing;
						}
						else
						{
							m_AIPedestrian.triyingToScape = true;
						}
						m_AIPedestrian = null;
						break;
				}
			}
		}

		private void ChangeAIReaction(InteractionType interactionType)
		{
			if (m_AIPedestrian != null)
			{
				// A calm NPC that is not fleeing reacts once; m_AIStateChanged blocks later
				// repeats.
				if (m_AIPedestrian.AIState == cAIState.peace
					&& !m_AIPedestrian.triyingToScape
					&& !m_AIStateChanged)
				{
					switch (interactionType)
					{
						case InteractionType.ShowMiddleFinger:
							Invoke("ChangeAIState", 2f);
							break;

						case InteractionType.Slap:
							// A slap has speed 5 and damage 1, so an AI with resistance 1 loses 1
							// life; hideOnDiying is true here.
							if (m_AIPedestrian.Hit(m_AIPedestrian.transform.position, 5, 1, false, false, true, false, "Slap"))
							{
							}
							break;
					}
					m_AIStateChanged = true;
				}

				// Dancing is applied whatever the reaction lock, and it ends the player's
				// interaction at once.
				if (interactionType == InteractionType.Dance)
				{
					m_AIPedestrian.actualAnimationName = "Dancing";
					m_IsInteracting = false;
					interactionType = InteractionType.None;
				}
			}
		}

		private void GroundCheck()
		{
			if (!m_IsSuicide)
			{
				RaycastHit hit;
				float distance = 10;
				// Ground within 10 units resets the fall timer.
				if (Physics.Raycast(m_InteractionRaycast.position, -transform.up, out hit, distance))
				{
					m_IsGrounded = true;
					if (m_GroundTimer > 0)
					{
						m_GroundTimer = 0;
					}
				}
				else if (Physics.Raycast(m_InteractionRaycast.position, -transform.up, out hit, 100f))
				{
					// With ground 10–100 below, the player falls, but an Ocean-tagged surface does
					// not start the suicide timer.
					if (!hit.collider.CompareTag("Ocean"))
					{
						pedState = cPedState.falling;
						m_IsGrounded = false;
						// More than 1 s of falling sets m_IsSuicide, which leads to the lethal
						// landing in OnCollisionStay.
						if (m_GroundTimer > 1)
						{
							m_IsSuicide = true;
							m_GroundTimer = 0;
						}
						else
						{
							m_GroundTimer += Time.deltaTime;
						}
					}
				}
				else
				{
					// No ground within 100 units only sets falling, without the timer.
					pedState = cPedState.falling;
					m_IsGrounded = false;
				}
			}
			else if (m_IsSuicide)
			{
				pedState = cPedState.falling;
			}
		}

		private void CheckToShootPlayer()
		{
			if (alive)
			{
				switch (AIState)
				{
					//shooting logic
					//state machine AI
					case cAIState.killing:
						// A killing shooter faces the player, holds rifle idle and fires whenever
						// its cooldown allows.
						actualAnimationName = "Rifle_Idle";
						CheckPlayerNearBy();
						//have to be shooting again to apply this correct animation
						if (!receivingShoot && MainManager.MAIN_MANAGER.mainCharacter.GetAlive())
						{
							attacking = true;
							// Needs at least one weapon; the cooldown comes from the current
							// weapon.
							if (weaponAttackTimer <= 0 && weaponList.Count > 0)
							{
								weaponAttackTimer = CurrentWeapon.timeBetweenShoots;
								WeaponManager.WEAPON_MANAGER.ShootNewPhyBullet(weAreAI, this, CurrentWeapon, "AI Shoot");
							}
						}
						break;

					case cAIState.peace:
						actualAnimationName = "vincent@idlenormal";
						break;
				}
			}
		}

		/// <summary>
		/// After the delay it hides the game UI and shows the wasted screen; after a second delay
		/// it swaps to the med-pack offer.
		/// </summary>
		private IEnumerator WaitShowWastedScreen(float waitTime)
		{
			yield return new WaitForSeconds(waitTime);
			UIManager.Instance.ToggleScreen(ScreenType.GameUI, false);
			InputManager.INPUT_MANAGER.Wasted();
			yield return new WaitForSeconds(waitTime);
			UIManager.Instance.ToggleScreen(ScreenType.BuyMedPack, true);
			UIManager.Instance.ToggleScreen(ScreenType.Wasted, false);
		}

		public void Respawn()
		{
			if (weAreAI)
			{
				// AI respawn in place through Resurrect and face their original direction.
				Resurrect(transform.position);
				transform.rotation = m_OriginalRotation;
			}
			else
			{
				MainManager.MAIN_MANAGER.lastRealVehicle = null;
				// The player comes back at the hospital point, with no vehicle remembered.
				transform.position = MainManager.MAIN_MANAGER.HospitalSpawnPoint.position;
				transform.rotation = MainManager.MAIN_MANAGER.HospitalSpawnPoint.rotation;
				m_IsPlayerInsideDanceBar = false;
				m_InsideCar = false;
				m_IdleInCar = false;
				m_IsIdle = true;
				m_DanceIdleTime = 0;

				MainManager.MAIN_MANAGER.SetMainCharToPlayer();

				// Undoes the aim rotation LateUpdate added before death.
				Spine2.localRotation = Spine2OriginalRotation;
				Spine1.localRotation = Spine1OriginalRotation;

				mainAgent.enabled = true;
				BasicFunctions.DesactivateChildsRigidBody(transform);
				mainRigidBody.isKinematic = weAreAI;
				mainCollider.enabled = true;
				mainAnimator.enabled = true;
				pedState = cPedState.idle;
				AIState = cAIState.peace;
				triyingToScape = false;
				alive = true;
				life = 100;

				//init local pos and rot
				ManualWeaponMain.transform.localPosition = Vector3.zero;
				// Hitboxes may have moved as ragdoll pieces, so they are put back at their bones.
				ManualWeaponMain.transform.localRotation = Quaternion.identity;

				ManualWeaponSecondary.transform.localPosition = Vector3.zero;
				ManualWeaponSecondary.transform.localRotation = Quaternion.identity;

				m_ManualRightLeg.transform.localPosition = Vector3.zero;
				m_ManualRightLeg.transform.localRotation = Quaternion.identity;

				m_BaseBallBat.SetActive(true);
				MainManager.MAIN_MANAGER.gunShop.SetActive(false);
				MainManager.MAIN_MANAGER.danceBar.SetActive(false);
				InputManager.INPUT_MANAGER.ToggleInteractionButton(InteractionButtonType.None, false);
			}
		}

		public void PlayAudio(AudioType audioType)
		{
			// Dead characters and characters without a sound component stay silent.
			if (alive && m_PedestrianSound)
			{
				m_PedestrianSound.PlayAudio(audioType);
			}
		}

		/// <summary>
		/// Called when player is entering the dance bar
		/// </summary>
		private void UpdatePlayerDance()
		{
			// Idling unarmed for 5 s counts up into dancing. Any non-idle frame resets the timer.
			if (pedState == cPedState.idle && weaponState == cWeaponState.notArmed && m_IsIdle)
			{
				if (m_DanceIdleTime >= 5)
				{
					pedState = cPedState.dancing;
				}
				else
				{
					m_DanceIdleTime += Time.deltaTime;
					pedState = cPedState.idle;
				}
			}
			else if (m_IsIdle == false)
			{
				pedState = cPedState.idle;
				m_DanceIdleTime = 0;
			}
			else
			{
				if (pedState != cPedState.dancing)
				{
					pedState = cPedState.idle;
				}

				m_DanceIdleTime = 0;
			}
		}

		/// <summary>
		/// Called when pedestrian is entering dance bar
		/// </summary>
		private void UpdateDanceBar()
		{
			// The animation plays before the logic, so this frame's state change shows on the next
			// frame.
			CrossFadeAnimation();
			if (alive)
			{
				CheckActions();
				switch (pedState)
				{
					case cPedState.dancing:
						// A dancer stops when the player comes near; otherwise it stays calm and
						// turns back to its original rotation.
						if (isPlayerNearBy)
						{
							pedState = cPedState.idle;
							actualAnimationName = "vincent@idlenormal";
						}
						else
						{
							actionAttack1 = false;
							AIState = cAIState.peace;
							transform.rotation = Quaternion.Slerp(transform.rotation, m_OriginalRotation,
								Time.deltaTime * m_LookRotationSpeed);
						}
						break;

					case cPedState.idle:
						if (isPlayerNearBy)
						{
							CheckPlayerNearBy();
							// A provoked dance-bar NPC punches every frame the player is near,
							// with both the secondary and leg hitboxes live.
							if (AIState == cAIState.killing)
							{
								actionAttack1 = true;
								attacking = true;
								UpdateAttack();
								ManualWeaponSecondary.GetComponent<Collider>().enabled = true;
								m_ManualRightLeg.GetComponent<Collider>().enabled = true;
							}
						}
						else
						{
							// Range(0, 18) with ints gives 0–17, passed as the Animator's
							// RandomDance blend value.
							int randomDance = UnityEngine.Random.Range(0, 18);
							mainAnimator.SetFloat("RandomDance", randomDance);
							pedState = cPedState.dancing;
							actualAnimationName = "Dancing";
							AIState = cAIState.peace;

							ManualWeaponSecondary.GetComponent<Collider>().enabled = false;
							m_ManualRightLeg.GetComponent<Collider>().enabled = false;
						}
						break;
				}
			}
		}

		#region FOCUS, WEAPONS, CAMERA

		//looks at the character beacause its main char and set the weapon active
		//cros ahair active
		//send raycast to hit
		//semitransparent
		//locks free look to main char
		private void UpdateMainFocus()
		{
			// Lerp factor 2·deltaTime moves the focus about 2% of the way per frame at 100 fps.
			float lerpSpeed = 2.0f * Time.deltaTime;
			switch (weaponState)
			{
				// Every state except notArmed uses the shooting focus, including arming, disarming
				// and reloading.
				default:
				case cWeaponState.armed:

					//focus shooting
					mainFocus.transform.position = Vector3.Lerp
												   (mainFocus.transform.position,
													mainFocusShooting.transform.position + focusOffset,
													lerpSpeed);
					mainFocus.transform.rotation = Quaternion.Lerp
												   (mainFocus.transform.rotation,
													mainFocusShooting.transform.rotation,
													lerpSpeed);
					//key for weapon raycast shoting mechanics
					////VERRRRRRRRR ESTO SINO NO VA//
					float upDown =
						   CrossPlatformInputManager.GetAxis("MoveTouchpad_Y");
					focusOffset.y += 0.01f * upDown;
					spine2Rotation.z += 1.0f * upDown;

					float limit = 30;
					if (MainDefines.FPS_CAMERA)
					{
						limit = 15;
					}

					// A step past the limit is undone: with z at 30 and upDown 1, z reaches 31 and
					// goes back to 30. The camera offset is then sensitivity/50 × z, so 1 and 30
					// give 0.6.
					if (spine2Rotation.z > limit || spine2Rotation.z < -limit)
					{
						focusOffset.y -= 0.01f * upDown;
						spine2Rotation.z -= 1.0f * upDown;
					}

					//CAMERA OFFSET
					cameraLookAtExtraOffset.y =
						(PlayerPrefs.GetFloat("Sensitivity") / 50) * spine2Rotation.z;
					// The clamped value is overwritten with 0 on the next line, so vertical aim
					// moves only the spine and camera offset.
					focusOffset.y = Mathf.Clamp(focusOffset.y, -0.1f, 0.1f);
					//EVITAR QUE APUNTE HACIA ARRIBA?
					focusOffset.y = 0;
					//////VERRRRRRRRR ESTO SINO NO VA//
					spine1ExtraRotationSpline.UpdateUntilEnd
					(10000f * Time.deltaTime);
					// Moves the recoil curve toward its end; Restart on each shot replays it.
					break;

				case cWeaponState.notArmed:
					mainFocus.transform.position =
						Vector3.Lerp(mainFocus.transform.position,
									 mainFocusNormal.transform.position + focusOffset,
									 lerpSpeed);
					mainFocus.transform.rotation = Quaternion.Lerp(mainFocus.transform.rotation,
																   mainFocusNormal.transform.rotation,
																   lerpSpeed);

					//change offsets over time
					focusOffset = Vector3.Lerp(focusOffset, Vector3.zero, lerpSpeed);

					//vertical zig
					spine2Rotation = Vector3.Lerp(spine2Rotation, Vector3.zero, lerpSpeed);

					// Unarmed, the camera offset clears at once, while the spine and focus offsets
					// ease back.
					cameraLookAtExtraOffset = Vector3.zero;

					break;
			}
		}

		//extra stuf for child cars guns
		public override bool GetCrossHairEnabled()
		{
			// The crosshair shows exactly when GetArmed is true.
			return GetArmed();
		}

		public override bool GetArmed()
		{
			// Arming and disarming count as unarmed here.
			return (weaponState == cWeaponState.armed ||
					weaponState == cWeaponState.shooting);
		}

		////water
		public override bool Swimming
		{
			// Positive only in the 0.1 s after water contact.
			get { return swimmingCounter > 0.0f; }
		}

		private void UpdateJetPack()
		{
			if (JetPack)
			{
				Vector3 limitY = transform.position;
				Debug.Log(limitY + "  " + JetPackEnabled);
				if (JetPackEnabled && !Swimming)
				{
					if (actionJetPackUp)
					{
						Vector3 velocity = mainRigidBody.velocity;
						// Above y 220, upward speed is damped by 1.5×v per second; below it,
						// thrust adds 20 per second.
						if (limitY.y >= 220)
						{
							if (velocity.y > 0)
							{
								velocity.y -= 1.5f * velocity.y * Time.deltaTime;
							}
						}
						else
						{
							velocity.y += 20 * Time.deltaTime;
						}
						mainRigidBody.velocity = velocity;
					}

					// The jetpack component gets both whether it is on and whether thrust is held.
					JetPack.GetComponent<JetPack>().SetState(true, actionJetPackUp);

					//jetpackinclination
					jetpackMovementSpline.Update(1000f * Time.deltaTime);
				}
				else
				{
					JetPack.GetComponent<JetPack>().SetState(false, false);

					//jetpackinclination
					jetpackMovementSpline.Restart();
				}

				// Height is capped at 270, rewriting the position every frame the jetpack exists.
				if (limitY.y >= 270)
				{
					limitY.y = 270;
				}
				transform.position = limitY;
			}
			else
			{
				// Without a jetpack, speed and tilt return to neutral.
				jetpackSpeedMultiplier = 1;
				pedBaseRotation.x = 0;
			}
		}

		#endregion FOCUS, WEAPONS, CAMERA

		#region Actions

		private void CheckManualControls()
		{
			////ESTANDAR PARA TODOS, CONTROLES NORMALES/////
			if (alive)
			{
				//the character iscontrolled only via keyboard
				if (MainManager.MAIN_MANAGER.mainCharacter == this && !weAreAI && !SceneConnector.PAUSE_MODE && !SceneConnector.SPECIAL_PAUSE && !SceneConnector.STORE_PAUSE)
				{
					////movement////
					if (!m_IsGrounded)
					{
						// pedState is reset here each frame; CheckActions then replaces it with
						// movement states.
						pedState = cPedState.falling;
					}
					else if (m_IsPlayerInsideDanceBar)
					{
						UpdatePlayerDance();
					}
					else
					{
						pedState = cPedState.idle;
					}

					// Stick above 0.5 walks forward; above 0.75 also runs.
					if (CrossPlatformInputManager.GetAxis("Joystick_Vertical") > 0.5f)
					{
						actionForward = true;
					}

					if (CrossPlatformInputManager.GetAxis("Joystick_Vertical") > 0.75f)
					{
						actionRun = true;
					}

					if (CrossPlatformInputManager.GetAxis("Joystick_Vertical") < -0.5f)
					{
						actionBackward = true;
					}

					// Horizontal dead zone of ±0.1.
					if (CrossPlatformInputManager.GetAxis("Joystick_Horizontal") < -0.1f)
					{
						actionLeft = true;
					}

					if (CrossPlatformInputManager.GetAxis("Joystick_Horizontal") > 0.1f)
					{
						actionRight = true;
					}

					// Weapon change and use-hands fire on press only; the other buttons report
					// every held frame.
					if (CrossPlatformInputManager.GetButtonDown("ChangeWeapon"))
					{
						actionChangeWeapon = true;
					}

					if (CrossPlatformInputManager.GetButtonDown("UseHands"))
					{
						actionUseHands = true;
					}

					if (CrossPlatformInputManager.GetButton("Attack1Button"))
					{
						actionAttack1 = true;
					}

					//interaction send boolean to check trigger
					if (CrossPlatformInputManager.GetButton("TouchButton"))
					{
						m_ActionTouch = true;
					}
					if (CrossPlatformInputManager.GetButton("Slap"))
					{
						m_ActionSlap = true;
					}
					if (CrossPlatformInputManager.GetButton("KickButton"))
					{
						m_ActionKick = true;
					}
					if (CrossPlatformInputManager.GetButton("KissButton"))
					{
						m_ActionKiss = true;
					}
					if (CrossPlatformInputManager.GetButton("EnterOrExitBuilding"))
					{
						m_EnterExitBuilding = true;
					}
					if (CrossPlatformInputManager.GetButton("TimerBomb"))
					{
						m_IsTimerBomb = true;
					}
					if (CrossPlatformInputManager.GetButton("MiddleFinger"))
					{
						m_IsShowMiddleFinger = true;
					}

					if (CrossPlatformInputManager.GetButton("DanceRequest"))
					{
						m_DanceRequest = true;
					}

					if (!weAreAI)
					{
						// Swim sound and splash are on only while swimming forward.
						MissionManager.MISSION_MANAGER.PlaySwimSound(Swimming && actionForward);

						if (WaterSplash)
						{
							WaterSplash.gameObject.SetActive(Swimming && actionForward);
						}
					}

					//underwater
					if (Swimming)
					{
						// In water, forward means a fast swim, and every other action is
						// cancelled.
						actionRun = actionForward; //run depending on if we are swimming or not
						actionLeft = false;
						actionRight = false;
						actionChangeWeapon = false;
						actionUseHands = false;
						actionAttack1 = false;

						actionJetPackUp = false;
						actionChangeJetPackState = false;
						m_ActionKick = false;
						m_ActionKiss = false;
						m_ActionSlap = false;
						m_ActionTouch = false;
						m_IsTimerBomb = false;
						m_EnterExitBuilding = false;
						m_IsShowMiddleFinger = false;
						m_DanceRequest = false;
					}
				}
			}
		}

		//////ESTANDAR PARA TODOS, CONTROLES DE IA/////
		private void CheckAIControls()
		{
			// Only a killing AI sets actions; a peace AI gets everything from
			// ChangeStateIfNeededForAI.
			if (alive)
			{
				if (weAreAI)
				{
					switch (AIState)
					{
						//no shooting logic
						case cAIState.peace:
							//no special thing to do
							break;

						//shooting logic
						//state machine AI
						case cAIState.killing:
							if (AICanAttack)
							{
								// Shooters attack from any distance; melee attacks need to be
								// within stoppingDistance + 0.5. Nothing is attacked once the main
								// character is dead.
								actionAttack1 = MainManager.MAIN_MANAGER.mainCharacter.GetAlive() &&
									(AICanShoot || distanceToMainCharacter <= mainAgent.stoppingDistance + 0.5f);
								if (AICanShoot)
								{
									weaponState = Pedestrian.cWeaponState.armed;
								}
								else
								{
									weaponState = Pedestrian.cWeaponState.notArmed;
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// True when any loaded weapon's unlock flag is 1.
		/// </summary>
		public bool WeHaveUnlockedWeapons()
		{
			for (int i = 0; i < weaponList.Count; i++)
			{
				if (ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedWeapons[i] == 1)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns 0 when nothing is unlocked, the same as a weapon at index 0.
		/// </summary>
		public int GetFirstUnlockedWeaponIndex()
		{
			for (int i = 0; i < weaponList.Count; i++)
			{
				if (ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedWeapons[i] == 1)
				{
					return i;
				}
			}

			return 0;
		}

		private void CheckActions()
		{
			/////DEFAULT VELOCITY////
			Vector3 myVelocity = mainRigidBody.velocity;
			// Horizontal velocity defaults to zero, so the character stops unless a move sets it;
			// vertical speed is kept.
			myVelocity.x = 0;
			myVelocity.z = 0;
			int min = 0, lat = 0;

			actionForward = false;
			actionBackward = false;
			actionLeft = false;
			actionRight = false;
			actionRun = false;

			actionChangeWeapon = false;
			actionUseHands = false;
			actionAttack1 = false;

			actionJetPackUp = false;
			actionChangeJetPackState = false;
			m_ActionKick = false;
			m_ActionKiss = false;
			m_ActionSlap = false;
			m_ActionTouch = false;
			m_IsTimerBomb = false;
			m_EnterExitBuilding = false;
			m_IsShowMiddleFinger = false;
			m_DanceRequest = false;

			// Manual input runs before AI input; for a given character only one of them sets
			// flags.
			CheckManualControls();
			CheckAIControls();

			// Movement is blocked while an AI reacts to a hit, and for everyone while attacking,
			// in car transitions, interacting or airborne.
			bool weCanMoveIfMoving = !(weAreAI && receivingShoot
				) && !(attacking || openCarDoor || enteringTheCar || leavingTheCar || m_InsideCar || m_IdleInCar || m_IsInteracting || !m_IsGrounded);
			bool jetPackActivatedNow = false;

			// Mouse look follows this, though Update later sets it again for the player.
			smoothMouseLook.enabled = weCanMoveIfMoving;

			////JETPACK////
			if (JetPack && JetPackEnabled && !Swimming)
			{
				jetPackActivatedNow = true;

				// The jetpack disables running; speed comes from the jetpack multiplier.
				actionRun = false;
			}

			////WEAPONS////
			switch (weaponState)
			{
				case cWeaponState.armed:
				{
					// Grenades with a cooldown of 1 s or less have the timer zeroed every frame;
					// inUse is what stops repeat throws.
					if (CurrentWeapon.type == WeaponType.Grenade &&
						CurrentWeapon.timeBetweenShoots <= 1)
					{
						weaponAttackTimer = 0;
					}

					if (CurrentWeapon.type == WeaponType.Bazooka)
					{
						// The bazooka timer depends only on the manager's flag, holding full
						// cooldown until the manager allows a shot.
						if (WeaponManager.WEAPON_MANAGER.canShootBazooka)
						{
							weaponAttackTimer = 0;
						}
						else
						{
							weaponAttackTimer = CurrentWeapon.timeBetweenShoots;
						}
					}

					// Firing needs the attack action, a finished cooldown, at least one weapon and
					// no throw in progress.
					if (actionAttack1 && weaponAttackTimer <= 0 && weaponList.Count > 0 && !CurrentWeapon.inUse)
					{
						weaponAttackTimer = CurrentWeapon.timeBetweenShoots;

						WeaponManager.WEAPON_MANAGER.ShootNewPhyBullet(weAreAI,
																	   this,
																	   CurrentWeapon,
																	   "CheckManualControls");

						switch (CurrentWeapon.type)
						{
							case WeaponType.Rifle:
								break;

							case WeaponType.Grenade:
								CurrentWeapon.inUse = true;
								actualAnimationName = "GrenadeThrow";
								break;

							case WeaponType.Bazooka:
								break;
						}

						// Each shot restarts the spine recoil curve.
						spine1ExtraRotationSpline.Restart();
					}
					else if (actionChangeWeapon)
					{
						bool newIndex = true;
						bool haveFoundNewWeapon = false;
						while (newIndex)
						{
							// Searches forward for the next unlocked weapon. With 3 weapons
							// unlocked as 1,0,1 and index 0, it lands on 2. From 2 it passes the
							// end and resets to 0 with nothing found, which holsters.
							actualWeaponIndex++;

							if (actualWeaponIndex < weaponList.Count && ConfigSaver.CONFIG_SAVER.parameters.listOfUnlockedWeapons[actualWeaponIndex] == 1)
							{
								newIndex = false;
								haveFoundNewWeapon = true;
							}

							if (actualWeaponIndex >= weaponList.Count)
							{
								newIndex = false;
								actualWeaponIndex = 0;
							}
						}

						if (haveFoundNewWeapon)
						{
							// Rifles and bazookas pass through the arming clip; a grenade is armed
							// at once.
							switch (CurrentWeapon.type)
							{
								case WeaponType.Rifle:
								case WeaponType.Bazooka:
									actualAnimationName = "EquipRifle";
									weaponState = cWeaponState.arming;
									m_IsIdle = false;
									break;

								case WeaponType.Grenade:
									actualAnimationName = "vincent@idlenormal"; // but in fact its idle st.
									weaponState = cWeaponState.armed;
									m_IsIdle = false;
									break;
							}
							WeaponManager.WEAPON_MANAGER.gunImage.sprite = CurrentWeapon.gunSprite;
							WeaponManager.WEAPON_MANAGER.gunImage.SetNativeSize();
						}
						else
						{
							// No later unlocked weapon means going back to hands through the
							// holster clip.
							WeaponManager.WEAPON_MANAGER.gunImage.sprite = WeaponManager.WEAPON_MANAGER.handSprite;
							WeaponManager.WEAPON_MANAGER.gunImage.SetNativeSize();
							actualAnimationName = "HolsterRifle";
							m_IsIdle = false;
							weaponState = cWeaponState.disarming;
						}
					}
					else if (actionUseHands)
					{
						// Use-hands holsters and resets the selection to index 0.
						actualWeaponIndex = 0;
						WeaponManager.WEAPON_MANAGER.gunImage.sprite = WeaponManager.WEAPON_MANAGER.handSprite;
						WeaponManager.WEAPON_MANAGER.gunImage.SetNativeSize();
						actualAnimationName = "HolsterRifle";
						m_IsIdle = false;
						weaponState = cWeaponState.disarming;
					}
					else if (CurrentWeapon.inUse)
					{
						//specific inUse
						var stateInfo = mainAnimator.GetCurrentAnimatorStateInfo(0);
						switch (CurrentWeapon.type)
						{
							case WeaponType.Rifle:
								break;

							case WeaponType.Grenade:
								// When the throw clip ends, the idle clip is requested; inUse
								// itself is cleared by the next movement in Update.
								if (stateInfo.IsName("GrenadeThrow")
									&& stateInfo.normalizedTime > 0.99f)
								{
									actualAnimationName = "vincent@idlenormal";
								}
								break;

							case WeaponType.Bazooka:
								break;
						}
					}
					else
					{
						//default state armed
						if (!m_IsInteracting)
						{
							CheckInteraction();
						}
					}
				}
				break;

				case cWeaponState.shooting:
				{
					// Shooting falls back to armed once its clip ends.
					if (mainAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
					{
						weaponState = cWeaponState.armed;
					}
				}
				break;

				case cWeaponState.notArmed:
				{
					if (actionAttack1)
					{
						// A new melee attack starts only if none is running; UpdateAttack ends it.
						if (!attacking)
						{
							attacking = true;
							weCanDoManualAttackNow = true;
						}
					}
					else if (actionChangeWeapon)
					{
						// Arms the first unlocked weapon and hides the bat; if none is unlocked,
						// the press does nothing.
						if (WeHaveUnlockedWeapons())
						{
							actualWeaponIndex = GetFirstUnlockedWeaponIndex();
							m_IsIdle = false;
							actualAnimationName = "EquipRifle";
							weaponState = cWeaponState.arming;
							WeaponManager.WEAPON_MANAGER.gunImage.sprite = CurrentWeapon.gunSprite;
							WeaponManager.WEAPON_MANAGER.gunImage.SetNativeSize();
							m_BaseBallBat.SetActive(false);
						}
					}
					else if (!m_IsInteracting)
					{
						CheckInteraction();
					}
				}
				break;

				case cWeaponState.arming:
				{
					// Arming becomes armed when the equip clip ends; until then only a jetpack
					// allows moving.
					if (mainAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
					{
						weaponState = cWeaponState.armed;
					}

					weCanMoveIfMoving = jetPackActivatedNow;
				}
				break;

				case cWeaponState.reloading:
				{
					//reloading state
				}
				break;

				case cWeaponState.disarming:
				{
					// Disarming ends with the holster clip, and the bat comes back.
					if (mainAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
					{
						weaponState = cWeaponState.notArmed;
						m_BaseBallBat.SetActive(true);
					}
					weCanMoveIfMoving = jetPackActivatedNow;
				}
				break;
			}

			////MOVING/////
			if (weCanMoveIfMoving && pedState != cPedState.falling)
			{
				if (actionForward)
				{
					if (actionRun)
					{
						// Forward speed is 6 running and 2 walking, backward is −4, and strafe is
						// ±2. Forward is scaled by the jetpack multiplier, so a run at 10 gives
						// 60.
						min = 6;
						pedState = cPedState.running;
					}
					else
					{
						pedState = cPedState.walkingForward;
						min = 2;
					}
				}
				else if (actionBackward)
				{
					pedState = cPedState.walkingBackward;
					min = -4;
				}
				else if (actionLeft)
				{
					pedState = cPedState.strafeLeft;
					lat = -2;
				}
				else if (actionRight)
				{
					pedState = cPedState.strafeRight;
					lat = 2;
				}

				//VELOCITY
				myVelocity = ((jetpackSpeedMultiplier * min) * transform.forward) + ((lat) * transform.right);
				// Gravity and jetpack thrust keep their vertical speed.
				myVelocity.y = mainRigidBody.velocity.y;
			}

			////CORRECTOR DE ROTACIONES ANGULARES
			mainRigidBody.angularVelocity = Vector3.zero;
			// Spin is cancelled and velocity is written every frame, including zero when standing
			// still.
			mainRigidBody.velocity = myVelocity; //always update my velocity

			if (!weAreAI && !Swimming)
			{
				// Called once for forward and once for sideways speed, so either movement can
				// drive the footstep sounds.
				m_PedestrianSound.UpdateFootSounds(min, m_IsGrounded);
				m_PedestrianSound.UpdateFootSounds(lat, m_IsGrounded);
			}
		}

		#endregion Actions

		#region Utilities

		//makes target kinematic so it has no physics behaviour anymore and sets in place to die. Also, removes all weapon components that could
		//make target moving after they are set in kinematic
		public void DieForcefully()
		{
			// Detaches from any parent, turns on the ragdoll and then applies the lethal hit
			// through DisableOnDamage.
			transform.parent = null;
			BasicFunctions.ActivateChildsRigidBody(transform);
			DisableOnDamage();
		}

		#endregion Utilities

		#region public and private references

		public GenericWeapon CurrentWeapon
		{
			// No bounds check: needs weaponList to contain actualWeaponIndex.
			get { return weaponList[actualWeaponIndex]; }
		}

		public bool IsSuicide
		{
			get { return m_IsSuicide; }
		}

		public bool IdleInCar
		{
			get { return m_IdleInCar; }
			set
			{
				m_IdleInCar = value;
				// Clearing IdleInCar also clears the one-frame inside flag.
				if (value == false)
				{
					m_InsideCar = false;
				}
			}
		}

		#endregion public and private references

		#region Hit and Score

		//called from gunController
		//damage in percentage, chose true or false to disable object after was hit to avoid physics problems
		//type of damage is a string to edit depending on what are we punching.
		//useHandFX in another method
		public bool Hit(Vector3 pos, float speed, float damage,
						bool freeCashGivers, bool showBlood, bool hideOnDiying, bool giveForce, string zone)
		{
			////is most be able to return a boolean to know
			bool returnValue = false;
			// Impacts slower than 2 and hits on the dead do nothing and return false.
			if (alive && (Mathf.Abs(speed) >= 2.0f))
			{
				// Returns true only when the character was not already reacting to a hit.
				returnValue = !receivingShoot;
				//hit this character only one time before he recovers.
				if (!receivingShoot || weAreAI)
				{
					// AI take every hit, while the player ignores hits until receivingShoot
					// clears.
					if (showBlood)
					{
						m_Blood.Spawn(pos);
					}

					//he life can grow
					if (weAreAI)
					{
						// A hit AI detects the player from any distance afterwards.
						detectionDistance = 999999;
						life -= damage / resistance;
					}
					else
					{
						// The player takes a tenth of the damage: 75 becomes 7.5.
						life -= 0.1f * damage;
					}

					//if life is ok.
					if (life > 0.0f)
					{
						//AI and ANIMATION REACTION
						//this means we have to act sense damage!
						if (weAreAI)
						{
							//enemy start to shoot at you
							if (AICanShoot)
							{
								// A hit shooter starts shooting back; dance-bar NPCs fight at
								// once, and others decide after a coin flip.
								AIState = cAIState.killing;
							}
							else
							{
								switch (visualType)
								{
									case cVisualType.danceBarFemale:
									case cVisualType.danceBarMale:
										AIState = cAIState.killing;
										receivingShoot = true;
										break;

									case cVisualType.male:
									case cVisualType.female:
										StartCoroutine(WaitAndChangeAIState(2.0f));
										break;
								}
							}
						} //sensible damage for the gui in the next points (heavy hits)
						//used only for the main character
						if (!weAreAI)
						{
							// Hits over 100 damage skip the player's hit reaction and the blood
							// overlay.
							if (damage <= 100)
							{
								receivingShoot = true;

								UIManager.Instance.BloodController.ShowBlood();

								//acknoldge someone attacked target
								if (!firstAttack)
								{
									// The provoke line plays once, only when no mission is active.
									if (MissionManager.MISSION_MANAGER.actualEnabledMission == null)
									{
										////poner algun sonido de "- HEY WHY"////
										PlayAudio(AudioType.ProvokePedestrian);
										firstAttack = true;
									}
								}
							}
						}
					}
					//i just have died!!!
					else
					{
						//i dont want to game exits
						life = 0;

						if (weAreAI)
						{
							// Killing a pedestrian that cannot shoot gives 200 cash, counts a kill
							// and hides the body after 5 s.
							if (freeCashGivers && !AICanShoot && weAreAI)
							{
								//CASH GIVERS/////
								//give free cash if we kill pedestrians
								//realise to give cash only if is a normal pedestrian
								int f = UnityEngine.Random.Range(1, 5);
								// Range(1, 5) with ints gives 1–4 for the death clip variant.
								mainAnimator.SetFloat("DieType", f);
								actualAnimationName = "Die";
								StartCoroutine(WaitAndDeactiveGameObject(5));
								PlayerPrefs.SetInt("Kill", PlayerPrefs.GetInt("Kill") + 1);
								GPGSManager.Instance.KillAchievement();
								UIManager.Instance.RecieveCash(200); //new thing instad static int
							}

							m_AIStateChanged = false;

							// Kill sounds and the attack reset happen only while the player is on
							// foot.
							if (!MAIN_PEDESTRIAN.IdleInCar)
							{
								//kill sounds
								if (!forcePunchFight)
								{
									MAIN_PEDESTRIAN.PlayAudio(AudioType.KilledPedestrian);
								}

								//inform that ive killed ANY PEDESTRIAN
								if (alive)
								{
									// alive is still true here, because it is cleared only at the
									// end of this branch.
									MAIN_PEDESTRIAN.firstAttack = false;
								}
							}
						}
						else
						{
							//disable and set ragdoll
							mainAnimator.enabled = false;
							// The player's death drops into a ragdoll: the animator stops and the
							// limb rigidbodies take over.
							m_BaseBallBat.SetActive(false);
							mainRigidBody.isKinematic = true;
							Spine2.localRotation = Spine2OriginalRotation;
							Spine1.localRotation = Spine1OriginalRotation;

							BasicFunctions.ActivateChildsRigidBody(transform);

							//wasted
							StartCoroutine(WaitShowWastedScreen(3));
						}

						//set ragdoll
						mainCollider.enabled = false;
						// Collider and agent go off for every death.
						mainAgent.enabled = false;

						//scream audio
						//always have an audiosource
						GetComponent<AudioSource>().
							PlayOneShot(PedestrianManager.PEDESTRIAN_MANAGER.GetRandomScreamAudio(visualType));

						//main char must be able to lose control of the car without dissapearing
						//hide controllable if needed.
						if (hideOnDiying)
						{
							// Hidden bodies are also moved far away, out of range of raycasts and
							// triggers.
							gameObject.SetActive(false);
							transform.position = BasicDefines.TOO_FAR_POSITION;
						}
						else
						{
							// Visible corpses freeze their hitboxes' rigidbodies.
							ManualWeaponMain.GetComponent<Rigidbody>().isKinematic = true;
							ManualWeaponSecondary.GetComponent<Rigidbody>().isKinematic = true;
							m_ManualRightLeg.GetComponent<Rigidbody>().isKinematic = true;
						}

						//no more alive
						alive = false;
						// Every death, AI or player, adds to the shared kill counter.
						PedestrianManager.KILLED_PEOPLE_SINCE_LAST_RESTART++;
					}
				}
			}
			return returnValue;
		}

		// Wait and change the AI state to escape from the player or revenge
		private IEnumerator WaitAndChangeAIState(float waitTime)
		{
			// Half the time the NPC turns hostile at once; otherwise it starts fleeing after the
			// wait.
			float chance = UnityEngine.Random.Range(0, 100);
			if (chance < 50)
			{
				AIState = cAIState.killing;
			}
			else
			{
				yield return new WaitForSeconds(waitTime);
				triyingToScape = true;
			}

			// Set in both cases, so the hit clip plays and the agent stops.
			receivingShoot = true;
		}

		//dead pedestrian must to be ignored
		private IEnumerator WaitAndDeactiveGameObject(float waitTime)
		{
			// Disables the dead pedestrian after the wait so it stops updating.
			yield return new WaitForSeconds(waitTime);
			gameObject.SetActive(false);
		}

		private void ChangeStateIfNeededForAI()
		{
			if (weAreAI)
			{
				// AICanAttack is worked out again each call and stays false unless a melee killer
				// is in range.
				AICanAttack = false;

				//state AI behaviour
				switch (AIState)
				{
					//shooting logic
					//state machine AI
					case cAIState.killing:
						if (AICanShoot)
						{
							//do nothing
						}
						else
						{
							//look at me!
							mainAgent.transform.LookAt(MainManager.MAIN_MANAGER.mainCharacter.transform);
							// Outside detectionDistance the killer stands still facing the player.
							if (distanceToMainCharacter < detectionDistance)
							{
								AICanAttack = true;

								//NOT SHOOTING RADARS
								float minRunRadie = 5;
								float minWalkRadie = 2;
								if (!AICanShoot)
								{
									// Melee killers use 3 and 0: running beyond 3 units, walking
									// up to contact below.
									minRunRadie = 3;
									minWalkRadie = 0;
								}

								if (!attacking)
								{
									// No repathing while a punch is running.
									if (distanceToMainCharacter > minRunRadie)
									{
										pedState = cPedState.running;
										targetPosition =
										MainManager.MAIN_MANAGER.mainCharacter.transform.position;
										mainAgent.SetDestination(targetPosition);
										actualAgentSpeed = 4;
									}
									else if (distanceToMainCharacter > minWalkRadie)
									{
										pedState = cPedState.walkingForward;
										targetPosition =
										MainManager.MAIN_MANAGER.mainCharacter.transform.position;
										mainAgent.SetDestination(targetPosition);
										actualAgentSpeed = 1;
									}
									else if (isPlayerNearBy)
									{
										CheckPlayerNearBy();
									}
								}

								// Returns to peace once the player's life is gone.
								if (MAIN_PEDESTRIAN.life <= 0)
								{
									AIState = cAIState.peace;
								}
							}
							else
							{
								pedState = cPedState.idle;
								if (isPlayerNearBy)
								{
									CheckPlayerNearBy();
								}
								else
								{
									targetPosition =
										MainManager.MAIN_MANAGER.mainCharacter.transform.position;
									mainAgent.SetDestination(targetPosition);
									actualAgentSpeed = 0;
								}
							}
						}
						break;

					//no shooting logic
					case cAIState.peace:

						// A new wander choice is made when the timer expires, or when a moving NPC
						// is within 0.2 of its stop distance.
						bool checkTargetPositionNow = true;
						if (pedState == cPedState.idle)
						{
							checkTargetPositionNow = false;
						}

						if (mainAgent.remainingDistance > mainAgent.stoppingDistance + 0.2f)
						{
							checkTargetPositionNow = false;
						}

						if (triyingToScape)
						{
							pedState = cPedState.runningFromUs;
							Vector3 dir = MainManager.MAIN_MANAGER.mainCharacter.transform.position -
										  transform.position;
							dir.y = 0;
							dir.Normalize();
							// Flee target is 4 units straight away from the player in the
							// horizontal plane, recomputed each call.
							targetPosition = transform.position - (4 * dir);
							mainAgent.SetDestination(targetPosition);
							actualAgentSpeed = 4;
						}
						else
						{
							if (counterInStates <= 0 || checkTargetPositionNow)
							{
								// Range(2, 9) with ints gives 2–8 seconds until the next choice.
								counterInStates = UnityEngine.Random.Range(2, 9);
								var rand2 = UnityEngine.Random.Range(0, 100);

								if (rand2 < 50)
								{
									pedState = cPedState.idle;

									targetPosition = transform.position;
									mainAgent.SetDestination(targetPosition);
									actualAgentSpeed = 0;
								}
								else
								{
									pedState = cPedState.walkingForward;

									// Int ranges give offsets from −20 to 19 around the spawn
									// point.
									targetPosition = basePosition +
										new Vector3
										(UnityEngine.Random.Range(-20, 20), 0,
										UnityEngine.Random.Range(-20, 20));
									mainAgent.SetDestination(targetPosition);
									actualAgentSpeed = 1;
								}
							}
							else if (isPlayerNearBy)
							{
								CheckPlayerNearBy();
							}
						}
						break;
				}
			}
		}

		#endregion Hit and Score
	}
}
