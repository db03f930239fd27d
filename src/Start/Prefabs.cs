using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Apex.Steering;
using Apex.Steering.Components;
using CydaLin;
using EnergyBarToolkit;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs that the code instantiates or loads by name, and the helpers the scene setups build
/// with. Register (at the start) makes the prefabs loaded by name: ROOT_Hero_&lt;id&gt; for each hero of
/// Data/List_CharacterSkill.json, "Chick_Odd" and "Chick_Odd_Bip". The windows of the menus (popups,
/// tips, list cells) are made by each scene setup afresh (BeginScene), so that a window may point at
/// the objects of the scene it opens in, as a window of that scene does.
/// </summary>
public static class Prefabs
{
	// ---------------------------------------------------------------------------------------------
	// Helpers
	// ---------------------------------------------------------------------------------------------

	/// <summary>
	/// A new object under parent; under a UI object it is a UI object too.
	/// </summary>
	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		if (parent.transform is RectTransform)
			go.AddComponent<RectTransform>();
		if (!active)
			go.SetActive(false);
		return go;
	}

	/// <summary>
	/// A new object under parent holding T, named after T unless a name is given.
	/// </summary>
	public static T Child<T>(GameObject parent, string name = null, bool active = true) where T : Component
	{
		return Child(parent, name ?? typeof(T).Name, active).AddComponent<T>();
	}

	/// <summary>
	/// T on an object of its own inside a group object: for the fields whose parent the code shows
	/// and hides (x.transform.parent.gameObject.SetActive).
	/// </summary>
	public static T Grouped<T>(GameObject parent, string name) where T : Component
	{
		return Child<T>(Child(parent, name + "_Group"), name);
	}

	/// <summary>
	/// count objects named name_0, name_1, ..., each in a slot object of its own (the code shows and
	/// hides the slot of a star through its parent).
	/// </summary>
	public static GameObject[] Slots(GameObject parent, string name, int count, bool active = true)
	{
		GameObject[] r = new GameObject[count];
		for (int i = 0; i < count; i++)
			r[i] = Child(Child(parent, name + "Slot_" + i), name + "_" + i, active);
		return r;
	}

	public static GameObject[] Objects(GameObject parent, string name, int count, bool active = true)
	{
		GameObject[] r = new GameObject[count];
		for (int i = 0; i < count; i++)
			r[i] = Child(parent, name + "_" + i, active);
		return r;
	}

	public static T[] Children<T>(GameObject parent, string name, int count) where T : Component
	{
		T[] r = new T[count];
		for (int i = 0; i < count; i++)
			r[i] = Child<T>(parent, name + "_" + i);
		return r;
	}

	/// <summary>
	/// T on the object at path ("a/b") under parent, made with the objects on the way: for the
	/// children the code looks up by name (transform.Find).
	/// </summary>
	public static T Named<T>(GameObject parent, string path) where T : Component
	{
		foreach (string name in path.Split('/'))
		{
			Transform found = parent.transform.Find(name);
			parent = found ? found.gameObject : Child(parent, name);
		}
		T component = parent.GetComponent<T>();
		return component ? component : parent.AddComponent<T>();
	}

	/// <summary>
	/// An inactive copy kept in a window that the code clones (list items, list cells).
	/// </summary>
	public static T Template<T>(GameObject parent, string name = null) where T : Component
	{
		return Child<T>(parent, name, false);
	}

	/// <summary>
	/// A button of the scene that opens a copy of prefab on its canvas (PopupOpener).
	/// </summary>
	public static Button Opener(GameObject parent, string name, GameObject prefab)
	{
		GameObject go = Child(parent, name);
		PopupOpener opener = go.AddComponent<PopupOpener>();
		opener.popupPrefab = prefab;
		Button button = go.AddComponent<Button>();
		button.onClick.AddListener(opener.OpenPopup);
		return button;
	}

	/// <summary>
	/// A button of a popup that does its window's action and then closes the popup.
	/// </summary>
	public static void ClosingButton(GameObject parent, string name, UnityEngine.Events.UnityAction click, Popup popup)
	{
		Button button = Child<Button>(parent, name);
		button.onClick.AddListener(click);
		button.onClick.AddListener(popup.Close);
	}

	/// <summary>
	/// A scroll list: the scroller on an object of its own.
	/// </summary>
	public static EnhancedScroller Scroller(GameObject parent, string name = "scroller")
	{
		return Child<EnhancedScroller>(parent, name);
	}

	/// <summary>
	/// Reads the inspector values of a component from Data/&lt;name&gt;.json next to the program.
	/// </summary>
	public static void Load(string name, object target)
	{
		JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", name + ".json")), target);
	}

	/// <summary>
	/// What a scene holds in the fields that the engine does not fill by itself, for every component
	/// of the project under root: each empty [Serializable] value (a group of widgets such as
	/// HeroAttributeBase) gets a new one, whose widgets are new objects named after their fields;
	/// each empty Tweener field gets a new object holding a Tweener; an array or list left empty is
	/// an empty one, as a scene never holds none.
	/// </summary>
	public static void Fill(GameObject root)
	{
		foreach (Component c in root.GetComponentsInChildren<Component>(true))
		{
			if (c is MonoBehaviour && (c.GetType().Namespace == null || c.GetType().Namespace == "CydaLin"))
				FillFields(c, c.gameObject, 0);
		}
	}

	/// <summary>
	/// Fills a [Serializable] value as Fill does, its widgets made under holder.
	/// </summary>
	public static T Fill<T>(T value, GameObject holder)
	{
		FillFields(value, holder, 1);
		return value;
	}

	static void FillFields(object owner, GameObject holder, int depth)
	{
		foreach (FieldInfo field in SerializedFields(owner.GetType()))
		{
			Type type = field.FieldType;
			object value = field.GetValue(owner);
			if (value == null && (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				if (!element.IsArray && !element.IsGenericType && (element.IsValueType || element == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(element) || element.IsDefined(typeof(SerializableAttribute), false)))
					field.SetValue(owner, type.IsArray ? (object)Array.CreateInstance(element, 0) : Activator.CreateInstance(type));
			}
			else if (typeof(Tweener).IsAssignableFrom(type))
			{
				if ((UnityEngine.Object)value == null)
					field.SetValue(owner, Child(holder, field.Name).AddComponent(type));
			}
			else if (!(owner is Component) && (type == typeof(GameObject) || IsEngineComponent(type)))
			{
				if ((UnityEngine.Object)value == null)
				{
					GameObject go = Child(Child(holder, field.Name + "_Group"), field.Name, type != typeof(GameObject));
					field.SetValue(owner, type == typeof(GameObject) ? (object)go : typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type));
				}
			}
			else if (!(owner is Component) && typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
			{
				if ((UnityEngine.Object)value == null && type.GetConstructor(Type.EmptyTypes) != null)
				{
					UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
					asset.name = field.Name;
					field.SetValue(owner, asset);
				}
			}
			else if (depth < 3 && IsPlain(type))
			{
				if (value == null)
				{
					value = Activator.CreateInstance(type);
					field.SetValue(owner, value);
				}
				FillFields(value, Child(holder, field.Name), depth + 1);
			}
		}
	}

	static bool IsEngineComponent(Type type)
	{
		return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type.Namespace != null && type.Namespace.StartsWith("UnityEngine");
	}

	static bool IsPlain(Type type)
	{
		return type.IsClass && !type.IsAbstract && type != typeof(string) && !type.IsArray && !type.IsGenericType
			&& !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false)
			&& (type.Namespace == null || type.Namespace == "CydaLin") && type.GetConstructor(Type.EmptyTypes) != null;
	}

	static IEnumerable<FieldInfo> SerializedFields(Type type)
	{
		for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (f.IsNotSerialized || f.IsInitOnly)
					continue;
				if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
					yield return f;
			}
		}
	}

	// ---------------------------------------------------------------------------------------------
	// Prefabs loaded by name
	// ---------------------------------------------------------------------------------------------

	/// <summary>
	/// Registers the prefabs that Resources.Load and PhotonNetwork.Instantiate find by name.
	/// </summary>
	public static void Register()
	{
		List_CharacterSkill table = EngineHost.CreatePrefab("List_CharacterSkill").AddComponent<List_CharacterSkill>();
		Load("List_CharacterSkill", table);
		foreach (CharacterListBase hero in table.characters)
		{
			EngineHost.RegisterPrefab("ROOT_Hero_" + hero._characterIndex, HeroRig(hero));
		}
		UnityEngine.Object.DestroyImmediate(table.gameObject);

		EngineHost.RegisterPrefab("Chick_Odd_Bip", ChickSkeleton(EngineHost.CreatePrefab("Chick_Odd_Bip")));
		EngineHost.RegisterPrefab("Chick_Odd", ChickParts());
	}

	/// <summary>
	/// A hero in battle: the root (tag "Player", Rigidbody, PhotonView) with BaseRootManager and the
	/// controllers it wires, the body (CharacterMain, with the collider) holding the animator and one mesh per skin
	/// (MESH_Player_&lt;outlook id&gt;), the weapon group and the hero's skill.
	/// </summary>
	static GameObject HeroRig(CharacterListBase hero)
	{
		GameObject rig = EngineHost.CreatePrefab("ROOT_Hero_" + hero._characterIndex);
		rig.tag = "Player";
		PhotonView view = rig.AddComponent<PhotonView>();
		rig.AddComponent<Rigidbody>();
		rig.AddComponent<AudioSource>();

		BaseRootManager root = rig.AddComponent<BaseRootManager>();
		root.networkListener = rig.GetComponent<BaseNetworkListener>();
		root.networkListener.baseRootManager = root;
		root.timerManager = rig.GetComponent<BaseTimerManager>();
		root.playerInputDetector = rig.AddComponent<BasePlayerInputDetector>();
		root.robotAIDetector = rig.AddComponent<BaseRobotAIDetector>();
		root.collisionDetector = rig.AddComponent<BaseCollisionDetector>();
		// GamePlayManager.allPlayerList (the fighters that hits and kills are credited to) finds this subclass.
		rig.AddComponent<MulitplePlayerFightingStatus>();
		// HeroMainController brings the other controllers it requires.
		root.mainController = rig.AddComponent<HeroMainController>();
		root.pessiveskillDetector = rig.GetComponent<BasePessiveSkillDetector>();
		root.statusListener = rig.GetComponent<BaseStatusListener>();
		root.damageController = rig.GetComponent<HeroDamageController>();
		root.targetController = rig.GetComponent<HeroTargetController>();
		root.statusController = rig.GetComponent<HeroStatusController>();
		root.effectController = rig.GetComponent<HeroEffectController>();
		root.animatorController = rig.GetComponent<HeroAnimatorController>();
		root.skillController = rig.GetComponent<BaseSkillController>();
		root.skillresultController = rig.GetComponent<BaseSkillResultController>();
		root.weaponController = rig.GetComponent<HeroWeaponController>();
		root.transmitController = rig.GetComponent<BaseTransmitController>();
		root.objectsOnBodyController = rig.GetComponent<BaseObjectsOnBodyController>();
		root.movementController = rig.GetComponent<HeroMovementController>();
		root.playerFightStatus = rig.GetComponent<BaseMultiplePlayerFightingStatus>();
		view.ObservedComponents.Add(root.networkListener);

		// The body walks (the root stays where it was spawned), so its collider is on the body, tagged "Player" as
		// the hits of heroes and bosses look for; the root's Rigidbody gets its contacts.
		GameObject body = Child(rig, "CharacterMain");
		body.tag = "Player";
		body.layer = 18;   // the characters' layer, that explosions and aiming beams look for
		Steering(body);
		root.m_CharacterMain = body.transform;
		root.m_CollisionMain = body.AddComponent<CapsuleCollider>();
		root.m_FacingMain = body.transform;
		body.AddComponent<Animator>();
		foreach (OutlookBase outlook in hero._characterOutlook)
		{
			Child(body, "MESH_Player_" + outlook.ID).AddComponent<SkinnedMeshRenderer>();
		}
		root.effectController.m_Mesh = body.transform.GetChild(0);

		GameObject turret = Child(body, "Turret");
		root.m_Turret = turret.transform;
		root.turretHandler = turret.AddComponent<HeroTurretHandler>();
		root.m_MovingTarget = Child(rig, "MovingTarget").transform;
		root.m_FiringTarget = Child(turret, "FiringTarget").transform;
		EngineHost.LeaveEmpty(root, "m_LockingTarget");   // no target until one is chosen
		root.effectController.HUDFollowObject = Child(rig, "HUDFollowObject");

		HeroEffectController effect = (HeroEffectController)root.effectController;
		effect.VFX_AnimingHelp = Child(Child(turret, "AnimingHelp"), "VFX_AnimingHelp", false);

		HeroWeaponLauncherGroup weaponGroup = Child<HeroWeaponLauncherGroup>(turret, "WeaponGroup");
		weaponGroup.characterAnimHandler = Child<CharacterAnimHandler>(turret, "CharacterAnimHandler");
		weaponGroup.gameObject.AddComponent<PhotonView>();   // in a room its id comes from the master (BaseWeaponLauncherGroup.InitialWeapon)
		// The melee weapon the group falls back on while a gun reloads (HeroStatusController.RobotAIUpdate), off until then.
		weaponGroup.meleeWeapon = Child<BaseWeaponLauncher>(turret, "MeleeWeapon", false);
		weaponGroup.meleeWeapon.Missile = Bullet("MeleeBullet_" + hero._characterIndex);
		Load("BaseWeaponLauncher", weaponGroup.meleeWeapon);
		root.skillController.skillResult = Child<SkillAttribute>(rig, "Skill");
		HeroSkills(root.skillController, hero._characterIndex);
		// The escape mode's three skill slots (filled by EscapeGP_AddHeroSkill).
		root.skillController.escape_SkillResult = new SkillAttribute[3];
		Fill(rig);
		return rig;
	}

	static GameObject s_SkillBomb;

	/// <summary>
	/// A hero's skills as its prefab holds them: the charge (Data/BaseSkillController.json), the skill
	/// (Data/HeroSkill.json) with what it spawns by the hero, one of each kind that SpawnExtraPrefabLocally
	/// offers: 1002 lets a little animal out that hunts the enemies, 1003 puts up a wall at the target,
	/// the others throw a bomb at the target; and the charge-full skill (Data/HeroBigSkill.json).
	/// </summary>
	static void HeroSkills(BaseSkillController skill, int heroId)
	{
		Load("BaseSkillController", skill);
		Load("HeroSkill", skill.skillResult);
		if (!s_SkillBomb)
			s_SkillBomb = SkillBomb();
		GameObject spawned = s_SkillBomb;
		if (heroId == 1002)
		{
			spawned = LittleAnimal("LittleAnimal_" + heroId);
			skill.skillResult._extraprefab.spawn_OnSelf = true;
			skill.skillResult._extraprefab.b_chaseTarget = true;
		}
		else if (heroId == 1003)
			spawned = SkillWall("SkillWall_" + heroId);
		skill.skillResult._extraprefab.obj = spawned;
		skill.skillResult._extraprefab.obj_remote = spawned;
		skill.skillResult_ChargeFull = Child<SkillAttribute>(skill.gameObject, "BigSkill");
		Load("HeroBigSkill", skill.skillResult_ChargeFull);
	}

	/// <summary>
	/// The bomb of the heroes' skill: a skill bullet (Damage, Data/SkillBomb.json) with a trigger
	/// collider, that goes off on the first fighter it touches.
	/// </summary>
	static GameObject SkillBomb()
	{
		GameObject bomb = EngineHost.CreatePrefab("SkillBomb");
		bomb.AddComponent<BulletBaseManager>();
		SkillHit(bomb, "SkillBomb", 1.5f);
		return bomb;
	}

	/// <summary>
	/// A little animal of a hero's skill: LittleAnimalTargetHandler (Data/LittleAnimal.json) walks it (Apex) at
	/// the nearest enemy, its Damage (the same file) hits what it runs into, and enemy bullets wear it down.
	/// </summary>
	static GameObject LittleAnimal(string name)
	{
		GameObject animal = EngineHost.CreatePrefab(name);
		animal.AddComponent<PhotonView>();
		Steering(animal);
		animal.AddComponent<BulletBaseManager>();
		SkillHit(animal, "LittleAnimal", 0.5f);
		LittleAnimalTargetHandler handler = animal.AddComponent<LittleAnimalTargetHandler>();
		handler.collider = animal.AddComponent<CapsuleCollider>();
		handler.collider.isTrigger = true;
		handler.photontransformview = animal.AddComponent<PhotonTransformView>();
		Load("LittleAnimal", handler);
		EngineHost.LeaveEmpty(handler, "m_Target");   // none until it picks one
		return animal;
	}

	/// <summary>
	/// The wall of a hero's skill: a prop of the scene (ExtraPrefabBaseHandler, Data/SkillWall.json) with a
	/// collider, that the enemies' bullets break.
	/// </summary>
	static GameObject SkillWall(string name)
	{
		GameObject wall = EngineHost.CreatePrefab(name);
		GameObject body = Child(wall, "Wall");
		body.AddComponent<CapsuleCollider>();
		Load("SkillWall", body.AddComponent<ExtraPrefabBaseHandler>());
		Fill(wall);
		return wall;
	}

	/// <summary>
	/// The blast of a broken oil drum: a skill bullet (Damage, Data/SkillBomb.json) of no one's, that hurts whoever
	/// stands by.
	/// </summary>
	public static GameObject DrumBlast()
	{
		return ScenePrefab<BulletBaseManager>("DrumBlast", p => SkillHit(p.gameObject, "SkillBomb", 3f));
	}

	/// <summary>
	/// The hit of a skill bullet (its BulletBaseManager on hit): Damage with the values of
	/// Data/&lt;name&gt;.json, a kinematic Rigidbody and a trigger collider of radius.
	/// </summary>
	static void SkillHit(GameObject hit, string name, float radius)
	{
		Load(name, hit.AddComponent<Damage>());
		hit.AddComponent<Rigidbody>().isKinematic = true;
		SphereCollider collider = hit.AddComponent<SphereCollider>();
		collider.isTrigger = true;
		collider.radius = radius;
	}

	/// <summary>
	/// The steering a fighter moves with (Apex): its speeds, its path following and its unit.
	/// </summary>
	static void Steering(GameObject rig)
	{
		rig.AddComponent<HumanoidSpeedComponent>();
		rig.AddComponent<SteerForPathComponent>();
		rig.AddComponent<SteerableUnitComponent>();
	}

	/// <summary>
	/// The chick's skeleton: the bones that the merged mesh of AvatarSys2 is bound to.
	/// </summary>
	static GameObject ChickSkeleton(GameObject root)
	{
		GameObject pelvis = Child(root, "Bip001 Pelvis");
		GameObject spine = Child(pelvis, "Bip001 Spine");
		Child(spine, "Bip001 Head");
		Child(pelvis, "Bip001 L Thigh");
		Child(pelvis, "Bip001 R Thigh");
		return root;
	}

	/// <summary>
	/// The chick's parts: a skeleton and one skinned mesh per outlook ("outlook_1", "outlook_2"),
	/// each bound to the skeleton's bones, that AvatarSys2 takes its parts from.
	/// </summary>
	static GameObject ChickParts()
	{
		GameObject root = ChickSkeleton(EngineHost.CreatePrefab("Chick_Odd"));
		Transform[] bones = root.transform.GetChild(0).GetComponentsInChildren<Transform>(true);
		for (int i = 1; i <= 2; i++)
		{
			SkinnedMeshRenderer part = Child<SkinnedMeshRenderer>(root, "outlook_" + i);
			part.sharedMesh = new Mesh() { name = "outlook_" + i };
			part.materials = new Material[] { new Material() { name = "outlook_" + i } };
			part.bones = bones;
		}
		return root;
	}

	/// <summary>
	/// The model of a hero as the menus show it on a stand: tagged with its hero id
	/// (UIScrollItem_SelectWeapon.ID is set by the screens), one mesh per skin.
	/// </summary>
	public static GameObject HeroModel(CharacterListBase hero)
	{
		GameObject model = EngineHost.CreatePrefab("Hero_" + hero._characterIndex);
		model.AddComponent<UIScrollItem_SelectWeapon>();
		foreach (OutlookBase outlook in hero._characterOutlook)
		{
			Child(model, "MESH_Player_" + outlook.ID).AddComponent<SkinnedMeshRenderer>();
		}
		return model;
	}

	/// <summary>
	/// The model of a weapon as the menus show it on a stand.
	/// </summary>
	public static GameObject WeaponModel(WeaponListBase weapon)
	{
		GameObject model = EngineHost.CreatePrefab("Weapon_" + weapon._weaponIndex);
		model.AddComponent<UIScrollItem_SelectWeapon>();
		Child(model, "Mesh").AddComponent<MeshRenderer>();
		return model;
	}

	/// <summary>
	/// The bullet a weapon launcher fires (BaseWeaponLauncher.Missile): BulletBaseManager with its parts,
	/// Damage (the hit) and MoverBullet (flies by the launcher's push), a Rigidbody and a trigger collider.
	/// </summary>
	public static GameObject Bullet(string name)
	{
		GameObject bullet = EngineHost.CreatePrefab(name);
		bullet.tag = "Bullet";
		BulletBaseManager manager = bullet.AddComponent<BulletBaseManager>();
		Damage damage = bullet.AddComponent<Damage>();
		damage.basemanager = manager;
		damage.m_rigidbody = bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<MoverBullet>().basemanager = manager;
		bullet.AddComponent<SphereCollider>().isTrigger = true;
		return bullet;
	}

	/// <summary>
	/// The bullet a weapon's launcher fires, by its kind: 41001 (good at far, with an explosion radius) throws a
	/// grenade along an arc, its launcher's values from Data/WeaponLauncher_41001.json; 11001 (good at near) fires a
	/// chain of rays at the enemies ahead, its aiming beam (FX_LazzerRay, Data/FX_LazzerRay.json) shown while it
	/// fires; 31001 fires a bubble that homes in on the locked target; the others fire the straight Bullet.
	/// </summary>
	public static GameObject Missile(BaseWeaponLauncher launcher, string name)
	{
		switch (name)
		{
			case "Bullet_41001":
				Load(launcher.name, launcher);
				return Grenade(name);
			case "Bullet_11001":
				launcher.AnimingFX = Child(launcher.gameObject, "AnimingFX", false);
				launcher.AnimingFX.AddComponent<ParticleSystemRenderer>();
				Load("FX_LazzerRay", launcher.AnimingFX.AddComponent<FX_LazzerRay>());
				return ChainBullet(name);
			case "Bullet_31001":
				return Bubble(name);
		}
		return Bullet(name);
	}

	/// <summary>
	/// A bullet that moves itself (T, its values from Data/&lt;data&gt;.json): BulletBaseManager and the hit as a
	/// skill bullet's (SkillHit, the same file).
	/// </summary>
	static T MovingBullet<T>(string name, string data) where T : MoveBase
	{
		GameObject bullet = EngineHost.CreatePrefab(name);
		bullet.tag = "Bullet";
		bullet.AddComponent<BulletBaseManager>();
		SkillHit(bullet, data, 0.5f);
		bullet.GetComponent<Damage>().m_rigidbody = bullet.GetComponent<Rigidbody>();
		T mover = bullet.AddComponent<T>();
		Load(data, mover);
		EngineHost.LeaveEmpty(mover, "trackerTarget");   // none until the owner has locked one
		return mover;
	}

	/// <summary>
	/// The grenade: ParabolaBullet flies it onto the owner's target (its mesh under a pivot that turns along the
	/// arc), its Damage (Data/Grenade.json) bursts into the explosion on a hit or where it lands, and its
	/// WeaponBase holds the trail (FX_BulletTrajectory) that follows it.
	/// </summary>
	static GameObject Grenade(string name)
	{
		GameObject bullet = MovingBullet<ParabolaBullet>(name, "Grenade").gameObject;
		Child<MeshRenderer>(Child(bullet, "Pivot"), "Mesh");
		Damage damage = bullet.GetComponent<Damage>();
		damage.Effect = Explosion();
		damage.TimeUpEffect = damage.Effect;
		WeaponBase weapon = bullet.AddComponent<WeaponBase>();
		weapon.Parabola = true;
		weapon.TrajectoryFX = EngineHost.CreatePrefab(name + "_Trajectory");
		weapon.TrajectoryFX.AddComponent<FX_BulletTrajectory>();
		return bullet;
	}

	/// <summary>
	/// The bubble: TrackerBullet (Data/TrackerBullet.json) steers it at the owner's locked target, a PhotonView
	/// and PhotonTransformView carrying it to the other players.
	/// </summary>
	static GameObject Bubble(string name)
	{
		TrackerBullet tracker = MovingBullet<TrackerBullet>(name, "TrackerBullet");
		tracker.gameObject.AddComponent<PhotonView>();
		tracker.photontransformview = tracker.gameObject.AddComponent<PhotonTransformView>();
		return tracker.gameObject;
	}

	/// <summary>
	/// The chain: ChainDamage sends a ray (RayShoot, Data/RayShoot.json, bursting into the explosion where it
	/// hits) at each enemy ahead, and is gone after a second (destroyMe).
	/// </summary>
	static GameObject ChainBullet(string name)
	{
		GameObject bullet = EngineHost.CreatePrefab(name);
		ChainDamage chain = bullet.AddComponent<ChainDamage>();
		bullet.AddComponent<destroyMe>().deathtimer = 1f;
		chain.ChainObject = EngineHost.CreatePrefab(name + "_Ray");
		RayShoot ray = chain.ChainObject.AddComponent<RayShoot>();
		Load("RayShoot", ray);
		ray.Explosion = Explosion();
		return bullet;
	}

	static GameObject s_Explosion;

	/// <summary>
	/// The burst of a grenade or a ray: ExplosionObject (Data/ExplosionObject.json) scattering its pieces, each a
	/// small body gone after the explosion's time.
	/// </summary>
	static GameObject Explosion()
	{
		if (s_Explosion)
			return s_Explosion;
		s_Explosion = EngineHost.CreatePrefab("Explosion");
		ExplosionObject explosion = s_Explosion.AddComponent<ExplosionObject>();
		Load("ExplosionObject", explosion);
		explosion.Prefab = EngineHost.CreatePrefab("ExplosionPiece");
		explosion.Prefab.AddComponent<Rigidbody>();
		explosion.Prefab.AddComponent<destroyMe>().deathtimer = explosion.LifeTimeObject;
		Fill(s_Explosion);
		return s_Explosion;
	}

	// ---------------------------------------------------------------------------------------------
	// Windows of a scene
	// ---------------------------------------------------------------------------------------------

	static Dictionary<string, GameObject> s_windows = new Dictionary<string, GameObject>();

	/// <summary>
	/// Called by a scene setup before it builds: the windows of the last scene are dropped, and
	/// this scene's are made when first asked for.
	/// </summary>
	public static void BeginScene()
	{
		foreach (GameObject window in s_windows.Values)
			UnityEngine.Object.DestroyImmediate(window);
		s_windows.Clear();
	}

	/// <summary>
	/// The window prefab named name holding T (and a Popup, which closes it): made once per scene,
	/// wired by wire, then filled (Fill).
	/// </summary>
	static GameObject Window<T>(string name, Action<T> wire) where T : Component
	{
		return Make<T>(name, true, wire);
	}

	/// <summary>
	/// A prefab of the scene's world (not a window): made once per scene, wired, then filled.
	/// </summary>
	static GameObject ScenePrefab<T>(string name, Action<T> wire) where T : Component
	{
		return Make<T>(name, false, wire);
	}

	static GameObject Make<T>(string name, bool window, Action<T> wire) where T : Component
	{
		GameObject go;
		if (s_windows.TryGetValue(name, out go))
			return go;
		go = EngineHost.CreatePrefab(name);
		if (window)
			go.AddComponent<RectTransform>();
		s_windows[name] = go;
		T panel = go.AddComponent<T>();
		if (window)
			go.AddComponent<Popup>();
		wire(panel);
		ShopLinks(go);
		Fill(go);
		return go;
	}
	// ---------------------------------------------------------------------------------------------
	// The windows of the main menu
	// ---------------------------------------------------------------------------------------------
	static GameObject Tip<T>(string name) where T : Component
	{
		return Window<T>(name, p => { });
	}

	/// <summary>
	/// Each CurrencyChangeBase of a window opens the shop when the player lacks diamonds.
	/// </summary>
	static void ShopLinks(GameObject window)
	{
		foreach (CurrencyChangeBase c in window.GetComponentsInChildren<CurrencyChangeBase>(true))
		{
			if (!c.panel_Shop)
				c.panel_Shop = Shop();
		}
	}

	// ---- header, profile ----

	public static GameObject PlayerLevelUp() { return Tip<UIPanel_PlayerLevelUp>("PanelTips_PlayerLevelUp"); }

	public static GameObject FlyingIcon() { return Tip<UITweenAnimControl>("animGetNew"); }

	public static GameObject PlayerProfile()
	{
		return Window<UIPanel_PlayerProfile>("panel_PlayerProfile", p =>
		{
			UIPanel_PlayerBaseProfile profile = Child<UIPanel_PlayerBaseProfile>(p.gameObject, "panel_BaseProfile", false);
			p.panel_BaseProfile = profile.gameObject;
			UIPanel_GuestToFormal guest = Child<UIPanel_GuestToFormal>(profile.gameObject, "panel_GuestToFormal", false);
			guest.uiplayerprofile = profile;
			guest.buttonSignUp = Child<Button>(guest.gameObject, "buttonSignUp");
			guest.buttonSignUp.onClick.AddListener(guest.Bttn_Sign);
			profile.panel_GuestToFormal = guest.gameObject;
			UIPanel_PlayerSafeInfo safe = Child<UIPanel_PlayerSafeInfo>(profile.gameObject, "panel_PlayerSafeInfo", false);
			safe.gameObject.AddComponent<Manager_PlayerSafeInfo>().panel = safe;
			safe.tips_NotEnoughDiamond = NotEnoughDiamond();
			// The new name is checked when its field is left; the confirm button takes it.
			safe.input_newUun = Child<InputField>(safe.gameObject, "input_newUun");
			safe.input_newUun.onEndEdit.AddPersistentListener(safe, "Bttn_OnInputFieldEndEdit");
			safe.button_ConfirmChangeUun = Child<Button>(safe.gameObject, "button_ConfirmChangeUun");
			safe.button_ConfirmChangeUun.onClick.AddListener(safe.BttnClick_ConfirmChangeUun);
			profile.panel_PlayerSafeInfo = safe.gameObject;
			profile.panel_PlayerCurrentLevel = PlayerLevelUp();
			Opener(profile.gameObject, "button_Avatar", PlayerAvatar());

			UIPanel_BattleHistory history = Child<UIPanel_BattleHistory>(p.gameObject, "panel_BattleHistory", false);
			p.panel_BattleHistory = history.gameObject;
			history.scroller = Scroller(history.gameObject);
			UIPop_BattleHistory_PlayerInfo playerInfo = Child<UIPop_BattleHistory_PlayerInfo>(history.gameObject, "pop_PlayerInfo", false);
			UIItem_BattleHistoryMain record = Template<UIItem_BattleHistoryMain>(history.gameObject, "uiitem");
			record.txt_Players = Children<Text>(record.gameObject, "txt_Players", 6);
			record.pop_PlayerInfo = playerInfo;
			history.uiitem = record;
		});
	}

	public static GameObject PlayerAvatar()
	{
		return Window<UIPanel_PlayerAvatar>("panel_PlayerAvatar", p =>
		{
			UIPanel_PlayerAvatarItem item = Template<UIPanel_PlayerAvatarItem>(p.gameObject, "panel_AvatarItemCopy");
			item.m_toggle = Child<Toggle>(item.gameObject, "m_toggle");
			item.m_toggle.onValueChanged.AddPersistentListener(item, "BttnClick_Select");
			p.panel_AvatarItemCopy = item.gameObject;
		});
	}

	// ---- social, chat, mail ----

	public static GameObject PlayerBaseDataInfo() { return Tip<UIPanel_PlayerBaseDataInfo>("playerBaseDataInfo"); }

	public static GameObject ConfirmAddFriend() { return Tip<UITips_ConfimAddFriend>("uitips_ConfirmAddFriend"); }

	public static GameObject Communication()
	{
		return Window<UIPanel_Communication>("panel_Communication", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			UIPanel_Communication_FriendList list = Child<UIPanel_Communication_FriendList>(p.gameObject, "panel_FriendList");
			list.scroller = Scroller(list.gameObject);
			list.cellViewPrefab = Template<FriendListSlotCellView>(list.gameObject, "cellViewPrefab");
			FriendListSlotCellView row = (FriendListSlotCellView)list.cellViewPrefab;
			row.buttonChat = Child<Button>(row.gameObject, "buttonChat");
			row.buttonChat.onClick.AddListener(row.BttnClick_OpenChatPanel);
			p.panel_FriendList = list;
			UIPanel_Communication_FriendChat chat = Child<UIPanel_Communication_FriendChat>(p.gameObject, "panel_FriendChat", false);
			chat.scroller = Scroller(chat.gameObject);
			chat.chatCellView = Template<ChatSlotCellView>(chat.gameObject, "chatCellView");
			chat.playerBaseDataInfo = PlayerBaseDataInfo();
			p.panel_FriendChat = chat;
			UIPanel_Communication_GroupList groups = Child<UIPanel_Communication_GroupList>(p.gameObject, "panel_GroupList", false);
			groups.scroller = Scroller(groups.gameObject);
			groups.cellViewPrefab = Template<FriendListSlotCellView>(groups.gameObject, "cellViewPrefab");
			p.panel_GroupList = groups;
			p.panel_GroupChat = Child<UIPanel_Communication_GroupChat>(p.gameObject, "panel_GroupChat", false);
			// The group tab, whose change calls BttnClick_GroupList with the tab itself.
			Toggle groupTab = Child<Toggle>(p.gameObject, "toggle_GroupList");
			groupTab.onValueChanged.AddPersistentListener(p, "BttnClick_GroupList", groupTab);
			p.panel_SearchFriend = Child<UIPanel_SearchFriend>(p.gameObject, "panel_SearchFriend", false);
		});
	}

	public static GameObject WorldChat()
	{
		return Window<UIPanel_Communication_WorldChat>("panel_WorldChat", p =>
		{
			p.scroller = Scroller(p.gameObject);
			WorldChatSlotCellView cell = Template<WorldChatSlotCellView>(p.gameObject, "chatCellView");
			cell.panel_Lobby = Lobby();
			cell.uitips_ConfirmAddFriend = ConfirmAddFriend();
			// The mode of a battle invitation shows inside the invitation.
			cell.panel_InviteBattle = Child(cell.gameObject, "panel_InviteBattle", false);
			cell.txt_GamePlayType = Child<Text>(cell.panel_InviteBattle, "txt_GamePlayType");
			p.chatCellView = cell;
		});
	}

	/// <summary>
	/// The older social window over Photon Chat, whose client the HTTP backend's log-in connects: the friend tab (the
	/// friend list with its refresh, a friend's chat) and the world tab, each chat a list of the chat log.
	/// </summary>
	public static GameObject Socialize()
	{
		return Window<UIPanel_Socialize>("panel_Socialize", p =>
		{
			UIPanel_Socialized_Friend friend = Child<UIPanel_Socialized_Friend>(p.gameObject, "panel_friend");
			friend.panel_FriendList = Child(friend.gameObject, "panel_FriendList");
			FriendListSlotController list = Child<FriendListSlotController>(friend.panel_FriendList);
			list.scroller = Scroller(list.gameObject);
			list.cellViewPrefab = Template<FriendListSlotCellView>(list.gameObject, "cellViewPrefab");
			list.panelfriendmain = friend;
			list.playerBaseDataInfo = PlayerBaseDataInfo();
			friend.m_FriendSlotCtrl = list;
			friend.button_RefreshFriendData = Child<Button>(friend.panel_FriendList, "button_RefreshFriendData");
			friend.button_RefreshFriendData.onClick.AddListener(friend.Bttn_RefreshFriendData);
			friend.txt_CountDownForRefreshing = Grouped<Text>(friend.panel_FriendList, "txt_CountDownForRefreshing");
			friend.panel_FriendChat = Child(friend.gameObject, "panel_FriendChat", false);
			friend.m_ChatSlotCtrl = ChatSlots(friend.panel_FriendChat, false);
			Child<Button>(friend.panel_FriendChat, "button_Close").onClick.AddListener(friend.Bttn_CloseChatPanel);
			p.panel_friend = friend;

			UIPanel_Socialized_World world = Child<UIPanel_Socialized_World>(p.gameObject, "panel_world");
			world.m_ChatSlotCtrl = ChatSlots(world.gameObject, true);
			p.panel_world = world;

			Child<Button>(p.gameObject, "button_Friend").onClick.AddListener(p.BttnClick_SwitchFriend);
			Child<Button>(p.gameObject, "button_World").onClick.AddListener(p.BttnClick_SwitchWorld);
			p.button_Reload = Child<Button>(p.gameObject, "button_Reload").gameObject;
			p.button_Reload.GetComponent<Button>().onClick.AddListener(p.BttnClick_Reconnect);
			ClosingButton(p.gameObject, "button_Close", p.BttnClick_CloseSocialPanel, p.GetComponent<Popup>());
		});
	}

	/// <summary>
	/// A chat list of the older social window with its input and send buttons (the free one, and the paid one that
	/// shows when the free count is on the window): the world's sends on the world channel.
	/// </summary>
	static ChatSlotController ChatSlots(GameObject parent, bool world)
	{
		ChatSlotController chat = Child<ChatSlotController>(parent, "m_ChatSlotCtrl");
		chat.b_worldChating = world;
		chat.scroller = Scroller(chat.gameObject);
		chat.chatCellView = Template<ChatSlotCellView>(chat.gameObject, "chatCellView");
		chat.inputfield = Child<InputField>(chat.gameObject, "inputfield");
		UnityEngine.Events.UnityAction send = world ? (UnityEngine.Events.UnityAction)chat.Bttn_SendWorldMessage : chat.Bttn_SendFriendMessage;
		Button button = Child<Button>(chat.gameObject, "button_send");
		button.onClick.AddListener(send);
		chat.button_send = button.gameObject;
		button = Child<Button>(chat.gameObject, "button_forceSend");
		button.onClick.AddListener(send);
		chat.button_forceSend = button.gameObject;
		return chat;
	}

	public static GameObject Email()
	{
		return Window<UIPanel_Email>("panel_emailPanel", p =>
		{
			UIPanel_SystemMessage messages = Child<UIPanel_SystemMessage>(p.gameObject, "panel_SystemMsg", false);
			messages.panel_emailMain = p;
			messages.scroller = Scroller(messages.gameObject);
			messages.uiitem = Template<UIItem_SystemMessage>(messages.gameObject, "uiitem");
			p.panel_SystemMsg = messages.gameObject;
		});
	}

	public static GameObject PrivateMessage()
	{
		return Window<UIPanel_PrivateMessage>("panel_privateMessage", p => p.m_pop = p.GetComponent<Popup>());
	}

	/// <summary>
	/// A friend request or its answer; each button answers and closes the popup.
	/// </summary>
	public static GameObject FriendMessage()
	{
		return Window<UIPop_FriendMessage>("UIPop_AskAddFriend", p =>
		{
			p.panel_addfriend_ask = Child(p.gameObject, "panel_addfriend_ask", false);
			p.panel_addfriend_info = Child(p.gameObject, "panel_addfriend_info", false);
			ClosingButton(p.panel_addfriend_ask, "button_Agree", p.BttnClick_Agree, p.GetComponent<Popup>());
			ClosingButton(p.panel_addfriend_ask, "button_Reject", p.BttnClick_Reject, p.GetComponent<Popup>());
			ClosingButton(p.panel_addfriend_info, "button_OK", p.BttnClick_OK, p.GetComponent<Popup>());
		});
	}

	public static GameObject JoinBattleMessage()
	{
		return Window<UIPop_JoinBattleMsg>("UIPop_AskJoinBattle", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			p.panel_CreateRoom = Lobby();
		});
	}

	public static GameObject BeComplimented()
	{
		return Window<UITips_BeComplimented>("tips_BeComplimented", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			p.panel_ConfirmAddFriend = ConfirmAddFriend();
		});
	}

	// ---- lobby and room ----

	/// <summary>
	/// The lobby popup: UIPanel_Lobby with its Photon manager, the room panel (seats, mode,
	/// room chat, friends to invite, lobby screen), each Photon manager with a PhotonView of its own,
	/// and the watch window.
	/// </summary>
	public static GameObject Lobby()
	{
		return Window<UIPanel_Lobby>("panel_Lobby", p =>
		{
			p.gameObject.AddComponent<PhotonView>().viewID = 901;
			p.photonmanager = p.gameObject.AddComponent<PhotonManager_Lobby>();
			p.photonmanager.panel = p;

			GameObject room = Child(p.gameObject, "panel_Room", false);
			p.panel_Room = room;
			room.AddComponent<PhotonView>().viewID = 902;
			UIPanel_BattleMain battle = room.AddComponent<UIPanel_BattleMain>();
			battle.photonmanager = room.AddComponent<PhotonManager_BattleMain>();
			battle.photonmanager.panel = battle;

			GameObject seats = Child(room, "mod_PlayerPosition");
			seats.AddComponent<PhotonView>().viewID = 903;
			UIMod_PlayerPosition position = seats.AddComponent<UIMod_PlayerPosition>();
			position.manager = seats.AddComponent<PhotonManager_PlayerPosition>();
			position.manager.panel = position;
			position.panelmain = battle;
			position.panel_Play = Play();
			position.uiitems = Children<UIItem_CreateRoom_Unit>(seats, "uiitem", 6);
			for (int i = 0; i < position.uiitems.Length; i++)
			{
				UIItem_CreateRoom_Unit seat = position.uiitems[i];
				seat.itemIndex = i;
				// The seat's own button opens the pick on the player's seat; its switch button moves the player there.
				seat.gameObject.AddComponent<Button>().onClick.AddListener(seat.BttnClick_SelectHero);
				seat.switchPosButton = Child(seat.gameObject, "switchPosButton");
				seat.switchPosButton.AddComponent<Button>().onClick.AddPersistentListener(position, "BttnClick_SwitchPosition", seat);
			}
			battle.mod_PlayerPosition = position;

			GameObject mode = Child(room, "mod_BattleType");
			mode.AddComponent<PhotonView>().viewID = 904;
			UIMod_BattleType battleType = mode.AddComponent<UIMod_BattleType>();
			battleType.manager = mode.AddComponent<PhotonManager_BattleType>();
			battleType.manager.panel = battleType;
			// The modes a friend room plays: deathmatch, pennon, tug.
			battleType.dropdown_BattleType = Child<Dropdown>(mode, "dropdown_BattleType");
			Load("UIMod_BattleType_dropdown_BattleType", battleType.dropdown_BattleType);

			GameObject chat = Child(room, "mod_ChatField");
			chat.AddComponent<PhotonView>().viewID = 905;
			UIMod_ChatField chatField = chat.AddComponent<UIMod_ChatField>();
			chatField.manager = chat.AddComponent<PhotonManager_ChatField>();
			chatField.manager.panel = chatField;
			chatField.chatitemcopy = Template<UIItem_RoomChatMessage>(chat, "chatitemcopy").gameObject;

			UIPanel_Battle_Friend friends = Child<UIPanel_Battle_Friend>(room, "panel_Battle_Friend");
			friends.scroller = Scroller(friends.gameObject);
			friends.cellViewPrefab = Template<FriendListBattleSlotCellView>(friends.gameObject, "cellViewPrefab");
			position.manager.friendpanel = friends;

			// The room's lobby screen (status, timers) with the cheat build's mode switches.
			UI_LobbyMain lobbyMain = Child<UI_LobbyMain>(room);
			lobbyMain.roommanager = lobbyMain.gameObject.AddComponent<JoinRoomManager>();
			lobbyMain.txt_JJCTicket = Grouped<Text>(lobbyMain.gameObject, "txt_JJCTicket");
			lobbyMain.button_Back = Child<Button>(lobbyMain.gameObject, "button_Back").gameObject;
			lobbyMain.button_Back.GetComponent<Button>().onClick.AddListener(lobbyMain.BttnClick_BackToHome);
			Child<Button>(lobbyMain.gameObject, "button_ForceRENBEVIA").onClick.AddListener(lobbyMain.BttnClick_ForceRENBEVIA);
			Child<Button>(lobbyMain.gameObject, "button_ForceEscort").onClick.AddListener(lobbyMain.BttnClick_ForceEscort);
			Child<Button>(lobbyMain.gameObject, "button_ForcePennon").onClick.AddListener(lobbyMain.BttnClick_ForcePennon);
			Child<Button>(lobbyMain.gameObject, "button_ForceLoadLevel").onClick.AddListener(lobbyMain.BttnClick_ForceLoadLevel);

			// The watch window: the rooms open to spectators, one row each.
			UIMod_WatchBattle watch = Child<UIMod_WatchBattle>(p.gameObject, "mod_WatchBattle");
			Child<Button>(watch.gameObject, "button_Refresh").onClick.AddListener(watch.BttnClick_Refresh);
			UIItem_RoomInfo roomitem = Template<UIItem_RoomInfo>(watch.gameObject, "roomitem");
			roomitem.gameObject.AddComponent<Button>().onClick.AddListener(roomitem.BttnClick_Watch);
			watch.roomitem = roomitem.gameObject;
		});
	}

	// ---- picking hero and weapons ----

	/// <summary>
	/// The hero and weapons pick (UIPanel_GO) with its hero and weapon pages.
	/// </summary>
	public static GameObject Play()
	{
		return Window<UIPanel_GO>("panel_Play", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			UIPanel_GO_SelectHero hero = Child<UIPanel_GO_SelectHero>(p.gameObject, "panel_SelectHero");
			hero.panel_SelectedHeroAttribute = Child<UIPanel_SelectedHeroAttribute>(hero.gameObject, "panel_SelectedHeroAttribute");
			hero.Model_HeroSpin = Child<UIPanel_HeroSpin>(hero.gameObject, "Model_HeroSpin");
			hero.heroitemcopy = Template<UIScrollItem_SelectWeapon>(hero.gameObject, "heroitemcopy");
			hero.heroitemcopy.txt_Rentable = Grouped<Text>(hero.heroitemcopy.gameObject, "txt_Rentable");
			Named<Image>(hero.heroitemcopy.gameObject, "IconColor");
			hero.heroitemcopy.select = Child<Image>(hero.heroitemcopy.gameObject, "select", false).gameObject;
			Child(hero.heroitemcopy.gameObject, "Free", false);
			hero.outlookItem = Template<UIScrollItem_SelectWeapon>(hero.gameObject, "outlookItem").gameObject;
			Named<Image>(hero.outlookItem, "icon");
			hero.panel_ConfirmPurchaseSkin = ConfirmPurchaseSkin();
			hero.g_Rent = Child(hero.gameObject, "g_Rent");
			hero.txt_RentCost = Child<Text>(hero.g_Rent, "txt_RentCost");   // the rent's cost shows with the rent, not beside Next
			p.panel_SelectHero = hero;

			UIPanel_GO_SelectWeapon weapon = Child<UIPanel_GO_SelectWeapon>(p.gameObject, "panel_SelectWeapon", false);
			weapon.panelmain = p;
			weapon.panel_SelectedWeaponAttribute = Child<UIPanel_SelectedWeaponAttribute>(weapon.gameObject, "panel_SelectedWeaponAttribute");
			weapon.weaponIcon = Children<Image>(weapon.gameObject, "weaponIcon", 3);
			weapon.weaponModelAnchor = Children<UIPanel_HeroSpin>(weapon.gameObject, "weaponModelAnchor", 3);
			weapon.weaponModel = Objects(weapon.gameObject, "weaponModel", 3);
			weapon.weaponColor = Children<Image>(weapon.gameObject, "weaponColor", 3);
			weapon.weaponColorBackground = Children<Image>(weapon.gameObject, "weaponColorBackground", 3);
			weapon.weaponLevel = Children<Text>(weapon.gameObject, "weaponLevel", 3);
			weapon.weaponName = Children<Text>(weapon.gameObject, "weaponName", 3);
			weapon.tweener_weaponNotSelect = Children<Tweener>(weapon.gameObject, "tweener_weaponNotSelect", 3);
			weapon.BlockPanel = Objects(weapon.gameObject, "BlockPanel", 3, false);
			UIScrollItem_SelectWeapon item = Template<UIScrollItem_SelectWeapon>(weapon.gameObject, "itemCopy");
			item.txt_Rentable = Grouped<Text>(item.gameObject, "txt_Rentable");
			Named<Image>(item.gameObject, "Background");
			Named<Text>(item.gameObject, "WeaponName");
			weapon.itemCopy = item.gameObject;
			weapon.g_Rent = Child(weapon.gameObject, "g_Rent");
			weapon.txt_RentCost = Child<Text>(weapon.g_Rent, "txt_RentCost");
			p.panel_SelectWeapon = weapon;
		});
	}

	public static GameObject ConfirmPurchaseSkin() { return Tip<UITips_ConfirmPurchaseSkin>("panel_ConfirmPurchaseSkin"); }

	// ---- the modes ----

	static GameObject[] Stars(GameObject parent)
	{
		return Slots(parent, "star", 3);
	}

	public static GameObject CupMatch()
	{
		return Window<UIPanel_CupMatch>("openPanel_CupMatch", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			p.panel_UserSort = ArenaSortListCup();
			p.panel_Grading = Grading();
			p.panel_Play = Play();
			p.panel_Lobby = Lobby();
			p.panel_GetSkin = PurchaseSkin();
			p.panel_GetDiamond = Purchase();
			p.panel_Stars = Child(p.gameObject, "panel_Stars");
			p.stars = Stars(p.panel_Stars);
		});
	}

	public static GameObject OtherMatch()
	{
		return Window<UIPanel_OtherMatch>("openPanel_OtherMatchs", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			p.panel_Career = CareerLevel();
			p.panel_2v1 = LandlordMatch();
			p.panel_boss = BossMatch();
			p.panel_Tug = TugMatch();
			p.panel_Pennon = PennonMatch();
			p.panel_Play = Play();
			Opener(p.gameObject, "button_Escape", EscapeMatch());
		});
	}

	public static GameObject LandlordMatch()
	{
		return Window<UIPanel_2v1Match>("openPanel_Landlord", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			p.panel_Play = Play();
			// The stakes to pick from.
			p.dropDown_Coin = Child<Dropdown>(p.gameObject, "dropDown_Coin");
			Load("UIPanel_2v1Match_dropDown_Coin", p.dropDown_Coin);
		});
	}

	public static GameObject BossMatch()
	{
		return Window<UIPanel_BossMatch>("openPanel_Boss", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			p.panel_Lobby = Lobby();
			p.panel_Play = Play();
			// One row per daily boss tier.
			p.stars = Slots(p.gameObject, "star", 6);
			p.txt_BossName = Children<Text>(p.gameObject, "txt_BossName", 6);
			p.txt_BossHP = Children<Text>(p.gameObject, "txt_BossHP", 6);
			p.txt_Reward = Children<Text>(p.gameObject, "txt_Reward", 6);
			p.button_SingleBoss = Child<Button>(p.gameObject, "button_SingleBoss");
			p.button_SingleBoss.onClick.AddListener(p.BttnClick_SingleBoss);
			p.button_TeamBoss = Child<Button>(p.gameObject, "button_TeamBoss");
			p.button_TeamBoss.onClick.AddListener(p.BttnClick_TeamBoss);
		});
	}

	public static GameObject TugMatch()
	{
		return Window<UIPanel_TugMatch>("openPanel_Tug", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			p.panel_Play = Play();
			p.panel_Lobby = Lobby();
		});
	}

	public static GameObject PennonMatch()
	{
		return Window<UIPanel_PennonMatch>("openPanel_Pennon", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			p.panel_Play = Play();
			p.panel_Lobby = Lobby();
		});
	}

	public static GameObject EscapeMatch()
	{
		return Window<UIPanel_EscapeMatch>("panel_EscapeMatch", p => p.m_pop = p.GetComponent<Popup>());
	}

	/// <summary>
	/// The career chapter (group 100, 200 or 300): one item per level, each with its lock, name and three stars,
	/// and the button that opens the next chapter.
	/// </summary>
	public static GameObject CareerLevel(int group = 100)
	{
		return Window<UIPanel_CareerLevel>(group == 100 ? "openPanel_Career" : "openPanel_Career_" + group, p =>
		{
			p.levelGroupIndex = group;
			if (group < 300)
				Opener(p.gameObject, "button_Career_" + (group + 100), CareerLevel(group + 100));
			p.selectWeaponPanel = Play();
			p.startPanel = Child(p.gameObject, "startPanel");
			p.txt_CanGet = Grouped<Text>(p.gameObject, "txt_CanGet");
			p.txt_Got = Grouped<Text>(p.gameObject, "txt_Got");
			GameObject get = Child(p.gameObject, "panel_LevelGet");
			p.img_LevelGet_Hero = Child<Image>(get, "img_LevelGet_Hero");
			p.img_LevelGet_Weapon = Child<Image>(get, "img_LevelGet_Weapon");
			GameObject levels = Child(p.gameObject, "levels");
			for (int i = 0; i < 3; i++)
			{
				UIScrollItem_SelectWeapon item = Child<UIScrollItem_SelectWeapon>(levels, "level_" + (i + 1));
				Child<Image>(item.gameObject, "img_LevelLocked");
				Child<Text>(item.gameObject, "txt_LevelName");
				for (int b = 0; b < 3; b++)
					Child<Image>(Child(item.gameObject, "img_StarB_" + b), "img_Star");
			}
		});
	}

	public static GameObject Grading()
	{
		return Window<UIPanel_Grading>("panel_Grading", p =>
		{
			UIItem_Grading item = Template<UIItem_Grading>(p.gameObject, "uiitemcopy");
			item.cardcopy_H = Template<UIItem_GradingCard>(item.gameObject, "cardcopy_H");
			item.cardcopy_W = Template<UIItem_GradingCard>(item.gameObject, "cardcopy_W");
			// The tier's chests, one a chest reward of a tier in Data/List_CupTie.json; a card count's row hides when none.
			foreach (UIItem_GradingEgg egg in Children<UIItem_GradingEgg>(item.gameObject, "eggItem", 4))
			{
				egg.txt_HeroNum = Grouped<Text>(egg.gameObject, "txt_HeroNum");
				egg.txt_HeroOutlookNum = Grouped<Text>(egg.gameObject, "txt_HeroOutlookNum");
			}
			p.uiitemcopy = item;
		});
	}

	public static GameObject ArenaSortListCup()
	{
		return Window<UIPanel_ArenaSortList_Cup>("panel_UserSort", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			p.panel_GetCoin = PurchaseSkin();
			p.scroller = Scroller(p.gameObject);
			UIitem_ArenaInfo cell = Template<UIitem_ArenaInfo>(p.gameObject, "cellViewPrefab");
			cell.band_Marks = Objects(cell.gameObject, "band_Marks", 4, false);
			p.cellViewPrefab = cell;
		});
	}

	// ---- shop ----

	public static GameObject NotEnoughDiamond() { return Tip<UITips_NotEnoughDiamond>("tips_notEnoughDiamond"); }
	public static GameObject NotEnoughCoin() { return Tip<UITips_NotEnoughCoin>("tips_notEnoughCoin"); }
	public static GameObject ConfirmCost() { return Tip<UITips_ConfirmCost>("panel_confirmCost"); }
	public static GameObject PurchaseSkin() { return Tip<UIMsg_PurchaseSkin>("panel_PurchaseDeliver_Skin"); }
	public static GameObject Purchase() { return Tip<UIMsg_Purchase>("panel_PurchaseDeliver_Diamond"); }
	public static GameObject ShopOutlookInfo() { return Tip<UIPanel_ShopOutlookInfo>("panel_OutlookInfo"); }

	public static GameObject PurchasePromotion()
	{
		return Window<UIMsg_PurchasePromotion>("panel_PurchaseDeliver_Promotion", p =>
		{
			p.item_NewYear = Promotion(p.gameObject, "item_NewYear");
			p.item_FirstCharge = Promotion(p.gameObject, "item_FirstCharge");
			p.item_RandomCharge = Promotion(p.gameObject, "item_RandomCharge");
		});
	}

	/// <summary>
	/// A promotion item: one icon and count per hero skin it gives (one in the data).
	/// </summary>
	static UIItem_Promotion Promotion(GameObject parent, string name)
	{
		UIItem_Promotion item = Child<UIItem_Promotion>(parent, name);
		item.img_HeroOutlookIcon = Children<Image>(item.gameObject, "img_HeroOutlookIcon", 1);
		item.txt_HOutlookNum = Children<Text>(item.gameObject, "txt_HOutlookNum", 1);
		return item;
	}

	public static GameObject PromotionInfo()
	{
		return Window<UIPanel_PromotionInfo>("panel_promotioninfo", p =>
		{
			p.pop = p.GetComponent<Popup>();
			p.panelShop = Shop();
			p.item_firstCharge = Promotion(p.gameObject, "item_firstCharge");
		});
	}

	public static GameObject RandomShopPurchase()
	{
		return Window<UIPop_RandomShopPurchase>("panel_PurchaseRandomCard", p =>
		{
			p.panel_confirmCost = ConfirmCost();
			p.uianim = FlyingIcon();
			ClosingButton(p.gameObject, "button_Close", p.BttnClick_Close, p.GetComponent<Popup>());
		});
	}

	public static GameObject ShowSummaryCard(GameObject parent, out UIPanel_ShowSummaryCard summary)
	{
		summary = Child<UIPanel_ShowSummaryCard>(parent, "panel_Summary");
		summary.cardShow = Template<UIPanel_ShowSummaryACard>(summary.gameObject, "cardShow");
		return summary.gameObject;
	}

	/// <summary>
	/// The egg opening: the eggs, the card shown for each kind of drop and the summary of the draw.
	/// </summary>
	public static GameObject ChestDrop()
	{
		return Window<UIPanel_ChestDrop>("chestPanel", p =>
		{
			// Each egg's breaking animation, which OpenTheChest plays.
			foreach (FieldInfo egg in typeof(UIPanel_ChestDrop).GetFields())
				if (egg.FieldType == typeof(ChestUIBase))
					egg.SetValue(p, new ChestUIBase { animEgg = Child<Animation>(p.gameObject, egg.Name + "_animEgg", false).gameObject });
			p.heroCard = ShowACard(p.gameObject, "heroCard");
			p.weaponCard = ShowACard(p.gameObject, "weaponCard");
			p.diamondCard = ShowACard(p.gameObject, "diamondCard");
			p.coinCard = ShowACard(p.gameObject, "coinCard");
			p.heroOutlookCard = ShowACard(p.gameObject, "heroOutlookCard");
			UIPanel_ShowSummaryCard summary;
			ShowSummaryCard(p.gameObject, out summary);
			p.panel_Summary = summary;
		});
	}

	static UIPanel_ShowACard ShowACard(GameObject parent, string name)
	{
		UIPanel_ShowACard card = Child<UIPanel_ShowACard>(parent, name, false);
		card.CardAnim = Children<Tweener>(card.gameObject, "CardAnim", 2);
		card.panel_CardConvertToCoin = Child<UIPanel_CardConvertToCoin>(card.gameObject, "panel_CardConvertToCoin", false).gameObject;
		return card;
	}

	public static GameObject EggGroup()
	{
		return Window<UIPanel_EggGroup>("eggGroupPanel", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			p.panel_Chest = ChestDrop();
			p.img_EggIcon = Children<Image>(p.gameObject, "img_EggIcon", 6);
			p.txt_EggIcon = Children<Text>(p.gameObject, "txt_EggIcon", 6);
			UIPanel_ShowSummaryCard summary;
			ShowSummaryCard(p.gameObject, out summary);
			p.panel_Summary = summary;
		});
	}
	// ---------------------------------------------------------------------------------------------
	// The shop
	// ---------------------------------------------------------------------------------------------
	/// <summary>
	/// The scene's purchase managers, which the currency shop's processing panel works with (set by
	/// the main menu setup before it builds its windows).
	/// </summary>
	public static Manager_Purchase3rdSDK purchaseSdk;
	public static UIPanel_CurrencySt currencyHeader;

	/// <summary>
	/// The shop: one page per tab (eggs, random cards and skins, diamonds, hero skins, promotions,
	/// slot machine, discounts).
	/// </summary>
	public static GameObject Shop()
	{
		return Window<UIPanel_ShopMain>("panel_Shop", p =>
		{
			GameObject go = p.gameObject;
			p.panel_EggCamp = EggCamp(go);
			p.panel_RandomShop = RandomShop(go);
			p.panel_CurrencyShop = CurrencyShop(go);
			p.panel_HeroSkinShop = HeroSkinShop(go);
			UIItem_PromotionDiamond_Main promotion = Child<UIItem_PromotionDiamond_Main>(go, "panel_Promotion", false);
			promotion.uiitems = Children<UIItem_PromotionDiamond>(promotion.gameObject, "uiitem", 3);
			foreach (UIItem_PromotionDiamond item in promotion.uiitems)
				item.panelmain = promotion;
			p.panel_Promotion = promotion.gameObject;
			p.panel_ChouDan = SlotMachine(go);
			UIPanel_Shop_Discount discount = Child<UIPanel_Shop_Discount>(go, "panel_Discount", false);
			discount.item_Hero = Template<UIItem_Discount_Hero>(discount.gameObject, "item_Hero");
			discount.item_Weapon = Template<UIItem_Discount_Weapon>(discount.gameObject, "item_Weapon");
			discount.item_Skin = Template<UIItem_Discount_Skin>(discount.gameObject, "item_Skin");
			discount.item_RandomEgg = Template<UIItem_Discount_RandomEgg>(discount.gameObject, "item_RandomEgg");
			p.panel_Discount = discount.gameObject;
		});
	}

	/// <summary>
	/// A reward of a machine draw shows a small popup of its own.
	/// </summary>
	static void MachineLoot(TigerMachineLoot[] slots)
	{
		foreach (TigerMachineLoot slot in slots)
		{
			slot.sprite = new Sprite() { name = slot.name };
			slot.popPrefab = FlyingIcon();
		}
	}

	/// <summary>
	/// The egg machines: a one-egg draw and a six-egg draw, each spinning a scroll list of rows.
	/// </summary>
	static GameObject EggCamp(GameObject shop)
	{
		UIPanel_ShopChouDan camp = Child<UIPanel_ShopChouDan>(shop, "panel_EggCamp", false);
		camp.panel_Buttons = Child(camp.gameObject, "panel_Buttons");
		// Each machine's draw from its common pool and from its diamond pool.
		Child(camp.panel_Buttons, "Bttn_DropOne").AddComponent<Button>().onClick.AddListener(camp.BttnClick_DropOne);
		Child(camp.panel_Buttons, "Bttn_DropOne_Diamond").AddComponent<Button>().onClick.AddListener(camp.BttnClick_DropOne_Diamond);
		Child(camp.panel_Buttons, "Bttn_DropSix").AddComponent<Button>().onClick.AddListener(camp.BttnClick_DropSix);
		Child(camp.panel_Buttons, "Bttn_DropSix_Diamond").AddComponent<Button>().onClick.AddListener(camp.BttnClick_DropSix_Diamond);
		foreach (int groupNum in new int[] { 1, 6 })
		{
			UIPanel_Shop_ChouDan_1 machine = Child<UIPanel_Shop_ChouDan_1>(camp.gameObject, "machine_" + groupNum);
			if (groupNum == 1)
				camp.machine_1 = machine;
			else
				camp.machine_6 = machine;
			Load("UIPanel_Shop_ChouDan_1", machine);
			machine.m_GroupNum = groupNum;
			MachineLoot(machine.allslots);
			MachineLoot(machine.allslots_diamond);
			machine.panel_chouDanMain = camp;
			machine._slotControllers = SlotController(machine.gameObject, 6);
			machine._scroller = machine._slotControllers.scroller;
			// The reel spins round its rows (some 3000 units of spin over 10 rows of 150).
			machine._scroller.loop = true;
			machine._scrollerRect = machine._scroller.gameObject.AddComponent<ScrollRect>();
			machine._scrollerRect.content = Child(machine._scroller.gameObject, "content").AddComponent<RectTransform>();
			machine.audioClips = new AudioClip[0];
			machine.chestPanel = ChestDrop();
			machine.eggGroupPanel = EggGroup();
		}
		return camp.gameObject;
	}

	static ChouDanSlotController SlotController(GameObject parent, int images)
	{
		ChouDanSlotController controller = Child<ChouDanSlotController>(parent, "_slotControllers");
		controller.scroller = Scroller(controller.gameObject);
		ChouDanSlotCellView cell = Template<ChouDanSlotCellView>(controller.gameObject, "slotCellViewPrefab");
		cell.slotImage = Children<Image>(cell.gameObject, "slotImage", images);
		controller.slotCellViewPrefab = cell;
		return controller;
	}

	static GameObject SlotMachine(GameObject shop)
	{
		UIPanel_ChouDanNew machine = Child<UIPanel_ChouDanNew>(shop, "panel_ChouDan", false);
		Load("UIPanel_ChouDanNew", machine);
		MachineLoot(machine.allslots);
		// One prize a reel row (ChouDanSlotController.Reload), so one image a cell.
		machine._slotControllers = SlotController(machine.gameObject, 1);
		machine._scroller = machine._slotControllers.scroller;
		machine._scroller.loop = true;
		machine.audioClips = new AudioClip[0];
		// The machine plays its own sounds: the menu's music fades while it is open.
		machine.gameObject.AddComponent<MuteBackgroundMusic>();
		machine.chestPanel = ChestDrop();
		machine.tips_notEnoughCoin = NotEnoughCoin();
		machine.tips_notEnoughDiamond = NotEnoughDiamond();
		machine.panelShop = Shop();
		machine.anim_GetResult = FlyingIcon();
		return machine.gameObject;
	}

	/// <summary>
	/// The random shop page: four cards (UIItem_RandomShop) and the random skin shop's three skins.
	/// </summary>
	static GameObject RandomShop(GameObject shop)
	{
		UIPanel_RandomShop cards = Child<UIPanel_RandomShop>(shop, "panel_RandomShop", false);
		for (int i = 0; i < 4; i++)
		{
			UIItem_RandomShop item = Child<UIItem_RandomShop>(cards.gameObject, "item_" + i);
			Child<Image>(item.gameObject, "img_Icon_W");
			Child<Image>(item.gameObject, "img_Icon_H");
		}
		cards.tips_notEnoughDiamond = NotEnoughDiamond();
		cards.panel_PurchaseRandomCard = RandomShopPurchase();

		UIPanel_RandomSkinShop skins = Child<UIPanel_RandomSkinShop>(cards.gameObject, "panel_RandomSkinShop");
		skins.item_R1 = Child<UIItem_RandomSkinShop>(skins.gameObject, "item_R1").gameObject;
		skins.item_R2 = Child<UIItem_RandomSkinShop>(skins.gameObject, "item_R2").gameObject;
		skins.item_R3 = Child<UIItem_RandomSkinShop>(skins.gameObject, "item_R3").gameObject;
		skins.panel_ConfirmPurchaseSkin = Child<UIItem_RandomSkinShop>(skins.gameObject, "panel_ConfirmPurchaseSkin", false);
		skins.panel_PurchaseDeliver_Skin = PurchaseSkin();
		skins.panel_OutlookInfo = ShopOutlookInfo();
		skins.tips_notEnoughDiamond = NotEnoughDiamond();
		return cards.gameObject;
	}

	/// <summary>
	/// The diamond shop page and its purchase processing panel, which works with the scene's
	/// purchase managers and currency header.
	/// </summary>
	static GameObject CurrencyShop(GameObject shop)
	{
		UIPanel_CurrencyShop page = Child<UIPanel_CurrencyShop>(shop, "panel_CurrencyShop", false);
		Manager_PurchaseValidation validation = page.gameObject.AddComponent<Manager_PurchaseValidation>();
		page.manager = validation;
		page.item_NewYearPromotion = Promotion(page.gameObject, "item_NewYearPromotion");
		page.tips_ConfirmPurchaseCoin = Tip<UITips_ConfirmPurchaseCoin>("tips_ConfirmPurchaseCoin");

		UIPanel_ShopProcessing processing = Child<UIPanel_ShopProcessing>(page.gameObject, "processingPanel");
		processing.manager = validation;
		processing.manager_3rdsdk = purchaseSdk;
		processing.panel_currencyshop = page;
		processing.panel_currency = currencyHeader;
		processing.panel_PurchaseDeliver_Diamond = Purchase();
		processing.panel_PurchaseDeliver_Promotion = PurchasePromotion();
		processing.panel_PurchaseDeliver_Skin = PurchaseSkin();
		page.processingPanel = processing;
		return page.gameObject;
	}

	static UIPanel_HeroSkinShop HeroSkinShop(GameObject shop)
	{
		UIPanel_HeroSkinShop page = Child<UIPanel_HeroSkinShop>(shop, "panel_HeroSkinShop", false);
		page.Model_HeroSpin = Child<UIPanel_HeroSpin>(page.gameObject, "Model_HeroSpin");
		page.heroitemcopy = Template<UIScrollItem_SelectWeapon>(page.gameObject, "heroitemcopy");
		Named<Image>(page.heroitemcopy.gameObject, "Icon");
		Named<Image>(page.heroitemcopy.gameObject, "SelectIcon");
		Child(page.heroitemcopy.gameObject, "locked", false);
		Named<Image>(page.heroitemcopy.gameObject, "IconColor");
		page.skinitemcopy = Template<UIItem_HeroSkinShop_HeroSkin>(page.gameObject, "skinitemcopy");
		page.skinitemcopy.gameObject.AddComponent<Button>().onClick.AddListener(page.skinitemcopy.BttnClick_SelectSkin);
		page.panel_ConfirmPurchaseOutlook = ConfirmPurchaseSkin();
		return page;
	}
	// ---------------------------------------------------------------------------------------------
	// Collection, weapons, rankings, growth, activities, settings, arena, daily windows
	// ---------------------------------------------------------------------------------------------
	/// <summary>
	/// The main menu's world ranking manager (set by the main menu setup).
	/// </summary>
	public static Manager_Ranking rankingManager;

	/// <summary>
	/// The keyword badges of a hero or weapon page, one per keyword id (0 to 3).
	/// </summary>
	static UIScrollItem_SelectWeapon[] KeyWords(GameObject parent, string name)
	{
		UIScrollItem_SelectWeapon[] words = Children<UIScrollItem_SelectWeapon>(Child(parent, name), "keyword", 4);
		for (int i = 0; i < words.Length; i++)
			words[i].index = i;
		return words;
	}

	public static GameObject AllCharacterList()
	{
		return Window<UIPanel_AllCharacterList>("panel_AllCharacterList", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			p.panel_confirmCost = ConfirmCost();
			p.tips_notEnoughCoin = NotEnoughCoin();
			p.panel_CupInfo = Grading();
			p.panel_ConfirmPurchaseOutlook = ConfirmPurchaseSkin();
			p.anim_AddCoin = FlyingIcon();
			p.Model_HeroSpin = Child<UIPanel_HeroSpin>(p.gameObject, "Model_HeroSpin");
			UIScrollItem_SelectWeapon hero = Template<UIScrollItem_SelectWeapon>(Child(p.gameObject, "heroList"), "heroItemCopy");
			Child(hero.gameObject, "LockedPanel", false);
			Child(hero.gameObject, "LevelUpTip", false);
			Named<Text>(hero.gameObject, "Name");
			Named<Text>(hero.gameObject, "Image_V/Text_V");
			Named<Text>(hero.gameObject, "CurrentLevelGrp/CurrentLevel");
			Named<Slider>(hero.gameObject, "SliderFragment");
			Named<Text>(hero.gameObject, "SliderFragment/FragmentSt");
			Named<Image>(hero.gameObject, "Card/HeroColor");
			Named<Image>(hero.gameObject, "Card/HeroIcon");
			p.heroItemCopy = hero;
			p.outlookItemBase = Template<UIItem_HeroOutlook>(Child(p.gameObject, "outlookList"), "outlookItemBase");
			p.weaponItemBase = Template<UIScrollItem_SelectWeapon>(Child(p.gameObject, "weaponList"), "weaponItemBase");
			Named<Image>(p.weaponItemBase.gameObject, "Icon");
			p.heroKeyWords = KeyWords(p.gameObject, "heroKeyWords");
		});
	}

	public static GameObject WeaponMain()
	{
		return Window<UIPanel_Weapon_Main>("panel_Weapon_Main", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			UIPanel_Weapon_AllWeaponList list = Child<UIPanel_Weapon_AllWeaponList>(p.gameObject, "wp_list");
			list.uiitemCopy = Template<UIItem_WeaponList>(Child(list.gameObject, "items"), "uiitemCopy");
			list.Model_HeroSpin = Child<UIPanel_HeroSpin>(list.gameObject, "Model_HeroSpin");
			p.wp_list = list;

			UIPanel_Weapon_BaseAttribute attribute = Child<UIPanel_Weapon_BaseAttribute>(p.gameObject, "wp_baseAttribute");
			attribute.panel_confirmCost = ConfirmCost();
			attribute.tips_notEnoughCoin = NotEnoughCoin();
			attribute.panel_CupInfo = Grading();
			attribute.anim_AddCoin = FlyingIcon();
			attribute.wp_Info = new WeaponAttributeBase();
			attribute.wp_Info.Model_Spin = Child<UIPanel_HeroSpin>(attribute.gameObject, "Model_Spin");
			attribute.wp_Info.keyWords = KeyWords(attribute.gameObject, "keyWords");
			attribute.uiitem_Damage = Child<UIItem_WeaponBaseAttribute>(attribute.gameObject, "uiitem_Damage");
			attribute.uiitem_Ammo = Child<UIItem_WeaponBaseAttribute>(attribute.gameObject, "uiitem_Ammo");
			attribute.uiitem_ReloadTime = Child<UIItem_WeaponBaseAttribute>(attribute.gameObject, "uiitem_ReloadTime");
			attribute.uiitem_FireRate = Child<UIItem_WeaponBaseAttribute>(attribute.gameObject, "uiitem_FireRate");
			attribute.uiitem_Force = Child<UIItem_WeaponBaseAttribute>(attribute.gameObject, "uiitem_Force");
			p.wp_baseAttribute = attribute;
			p.panel_Base = attribute.gameObject;
		});
	}

	static WorldRankingSlotController RankingList(GameObject parent, string name)
	{
		WorldRankingSlotController list = Child<WorldRankingSlotController>(parent, name);
		list.scroller = Scroller(list.gameObject);
		RankingSlotCellView cell = Template<RankingSlotCellView>(list.gameObject, "cellViewPrefab");
		cell.playerBaseDataInfo = PlayerBaseDataInfo();
		list.cellViewPrefab = cell;
		return list;
	}

	public static GameObject Ranking()
	{
		return Window<UIPanel_Ranking>("panel_Ranking", p =>
		{
			p.manager = rankingManager;
			UIPanel_Ranking_World world = Child<UIPanel_Ranking_World>(p.gameObject, "panel_worldRanking");
			world.w_slotcontroller = RankingList(world.gameObject, "panel_worldRanking");
			world.s_slotcontroller = RankingList(world.gameObject, "panel_myRanking");
			world.panel_worldRanking = world.w_slotcontroller.gameObject;
			world.panel_myRanking = world.s_slotcontroller.gameObject;
			p.uipanel_world = world;
			p.panel_worldRanking = world.gameObject;

			UIPanel_Ranking_Friend friends = Child<UIPanel_Ranking_Friend>(p.gameObject, "panel_friendRanking", false);
			friends.scroller = Scroller(friends.gameObject);
			RankingSlotCellView cell = Template<RankingSlotCellView>(friends.gameObject, "cellViewPrefab");
			cell.playerBaseDataInfo = PlayerBaseDataInfo();
			friends.cellViewPrefab = cell;
			friends.button_Refresh = Child<Button>(friends.gameObject, "button_Refresh");
			friends.button_Refresh.onClick.AddListener(friends.BttnClick_Refresh);
			p.panel_friendRanking = friends.gameObject;
		});
	}

	/// <summary>
	/// Daily missions, achievements and the "I want" guide.
	/// </summary>
	public static GameObject GrowGuide()
	{
		return Window<UIPanel_GrowGuide>("panel_GrowGuide", p =>
		{
			p.panel_DailyMission = Child(p.gameObject, "panel_DailyMission", false);
			UIPanel_Achievement achievement = Child<UIPanel_Achievement>(p.gameObject, "panel_Achievement", false);
			achievement.panel_GrowGuide = p;
			achievement.scroller = Scroller(achievement.gameObject);
			achievement.uiitem = Template<UIItem_Achievement>(achievement.gameObject, "uiitem");
			p.panel_Achievement = achievement.gameObject;
			UIPanel_IWant iwant = Child<UIPanel_IWant>(p.gameObject, "panel_IWant", false);
			iwant.scroller = Scroller(iwant.gameObject);
			iwant.uiitem = Template<UIItem_Iwant>(iwant.gameObject, "uiitem");
			p.panel_IWant = iwant;
		});
	}

	public static GameObject ActivePromotion()
	{
		return Window<UIPanel_ActivePromotion>("panel_ActivePromotion", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			p.buttonPanel_Type = Child<UIButtonPanel_ActivePromotionType>(p.gameObject, "buttonPanel_Type");
			p.buttonPanel_Type.uiButton_copy = Template<UIButton_ActiveType>(p.buttonPanel_Type.gameObject, "uiButton_copy");
			p.buttonPanel_Event = Child<UIButtonPanel_ActivePromotionEvent>(p.gameObject, "buttonPanel_Event");
			p.buttonPanel_Event.uiButton_copy = Template<UIButton_ActiveEvent>(p.buttonPanel_Event.gameObject, "uiButton_copy");
			UIPanel_ActivePromotionEvent_N events = Child<UIPanel_ActivePromotionEvent_N>(p.gameObject, "panel_Event_N", false);
			events.m_panelMain = p;
			events.scroller = Scroller(events.gameObject);
			events.uiitem = Template<UIItem_ActiveEventReward>(events.gameObject, "uiitem");
			events.txt_timeLeft = Grouped<Text>(events.gameObject, "txt_timeLeft");
			events.txt_PeriodTo = Grouped<Text>(events.gameObject, "txt_PeriodTo");
			p.panel_Event_N = events;
		});
	}

	/// <summary>
	/// The settings window with all its pages (language and region, theme, sound, controls,
	/// quality, frame rate).
	/// </summary>
	public static GameObject SystemSetting()
	{
		return Window<UIPanel_SystemSetting>("panel_SystemSetting", p =>
		{
			p.tips_ConfirmExitGame = Child(p.gameObject, "tips_ConfirmExitGame_Prefab", false);
			// The window's title, a text that follows the language chosen.
			Language.LanguageText title = Child<Language.LanguageText>(p.gameObject, "txt_Title");
			Load("UIPanel_SystemSetting_txt_Title", title);
			Load("UIPanel_SystemSetting_txt_Title", title.GetComponent<Text>());
			Child<UIPanel_SystemSetting_Language>(p.gameObject, "panel_Language");
			Child<UIPanel_SystemSetting_Theme>(p.gameObject, "panel_Theme");
			UIPanel_SystemSetting_Voice voice = Child<UIPanel_SystemSetting_Voice>(p.gameObject, "panel_Voice");
			voice.scroll_Voice = Child<Scrollbar>(voice.gameObject, "scroll_Voice");
			voice.scroll_Voice.onValueChanged.AddPersistentListener(voice, "OnSliderValueChanged");
			UIPanel_SystemSetting_Control control = Child<UIPanel_SystemSetting_Control>(p.gameObject, "panel_Control");
			control.switcher_AutoLock = Child<UIButtonSwitcher>(control.gameObject, "switcher_AutoLock");
			Child<UIpanel_SystemSetting_Quality>(p.gameObject, "panel_Quality");
			Child<UIpanel_SystemSetting_Frame>(p.gameObject, "panel_Frame");
		});
	}

	public static GameObject Help() { return Tip<UIPanel_Help>("helpPanel"); }

	public static GameObject Cheat()
	{
		return Window<UIPanel_Cheat>("panel_Cheat", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			// The arena test page: each arena's state and opening hours, set by hand.
			Child<Panel_ArenaTest>(p.gameObject, "Panel_ArenaTest");
			// The random test page: an egg's fragments shared among the cards picked (its rows and weights from
			// Data/Test_ForRandom.json, as the first egg's card pack), and a Photon test room whose master moves
			// the target (a scene view) with the keys and instantiates the prefab as a room object.
			Test_ForRandom random = Child<Test_ForRandom>(p.gameObject, "Test_ForRandom");
			Load("Test_ForRandom", random);
			random.target = Child(random.gameObject, "target").transform;
			random.target.gameObject.AddComponent<PhotonView>().viewID = 906;
			random.prefab = EngineHost.CreatePrefab("Test_ForRandom_Object");
			random.prefab.AddComponent<PhotonView>();
			EngineHost.RegisterPrefab("Test_ForRandom_Object", random.prefab);
		});
	}

	public static GameObject CareerReward() { return Tip<UIPanel_CareerReward>("panel_Reward"); }

	/// <summary>
	/// The shared parts of an arena ranking page (UIPanel_Ranking_JJC): its reward popup, its
	/// ranking list and its reward texts.
	/// </summary>
	static void RankingJJC(UIPanel_Ranking_JJC page)
	{
		page.panelMain = new JJCPanelUIBase();
		page.panelMain.panel_Reward = CareerReward();
		page.panelMain.txt_Rewards = Children<Text>(page.gameObject, "txt_Rewards", 3);
		RankingJJCSlotController list = Child<RankingJJCSlotController>(page.gameObject, "m_SlotController");
		list.scroller = Scroller(list.gameObject);
		list.cellViewPrefab = RankingJJCCell(list.gameObject);
		page.panelMain.m_SlotController = list;
	}

	/// <summary>
	/// A row of an arena ranking list, with one background per tier band.
	/// </summary>
	static RankingJJCSlotCellView RankingJJCCell(GameObject list)
	{
		RankingJJCSlotCellView cell = Template<RankingJJCSlotCellView>(list, "cellViewPrefab");
		cell.img_Background = Children<Image>(cell.gameObject, "img_Background", 5);
		return cell;
	}

	/// <summary>
	/// The 1v2 arena's page: the shared parts, and the 1v2 arena's own list (RankingJJC1v2SlotController), which
	/// shows the 1v2 ranking held when the page opens.
	/// </summary>
	static void RankingJJC1v2(UIPanel_Ranking_JJC1v2 page)
	{
		RankingJJC(page);
		RankingJJC1v2SlotController list = Child<RankingJJC1v2SlotController>(page.gameObject, "m_SlotController_1v2");
		list.scroller = Scroller(list.gameObject);
		list.cellViewPrefab = RankingJJCCell(list.gameObject);
	}

	/// <summary>
	/// The ranking list of one arena mode (its manager is kept with the game manager: the hub, the
	/// page and the battle find it).
	/// </summary>
	static GameObject JJCRanklist<TPage>(string name) where TPage : UIPanel_Ranking_JJC
	{
		return Window<TPage>(name, RankingJJC);
	}

	static ArenaGameplayUIBase ArenaUI(GameObject parent, string name, GameObject ranklist)
	{
		ArenaGameplayUIBase ui = new ArenaGameplayUIBase();
		ui.panel_Ranklist = ranklist;
		ui.popItem_TierInfo = Child<UIItem_ArenaTierInfo>(parent, name + "_popItem_TierInfo");
		ui.popItem_TierInfo.txt_Rewards = Children<Text>(ui.popItem_TierInfo.gameObject, "txt_Rewards", 3);
		return ui;
	}

	/// <summary>
	/// The arena hub: the four arena modes, each with its ranking list.
	/// </summary>
	public static GameObject KZ_JJC()
	{
		return Window<UIPanel_KZ_JJC>("panel_KZ_JJC", p =>
		{
			p.pop = p.GetComponent<Popup>();
			RankingJJC(p);
			p.panel_CreateRoom = Lobby();
			p.panel_play = Play();
			p.shared_UnlockAnim = FlyingIcon();
			p.ArenaUI_1v1 = ArenaUI(p.gameObject, "ArenaUI_1v1", JJCRanklist<UIPanel_Ranking_JJC1v1>("panel_Ranklist_1v1"));
			p.ArenaUI_1v2 = ArenaUI(p.gameObject, "ArenaUI_1v2", Window<UIPanel_Ranking_JJC1v2>("panel_Ranklist_1v2", RankingJJC1v2));
			p.ArenaUI_2v2 = ArenaUI(p.gameObject, "ArenaUI_2v2", JJCRanklist<UIPanel_Ranking_JJC2v2>("panel_Ranklist_2v2"));
			p.ArenaUI_Boss = ArenaUI(p.gameObject, "ArenaUI_Boss", JJCRanklist<UIPanel_Ranking_JJCBoss>("panel_Ranklist_Boss"));
			// The arena tiers' badges, one a tier of Data/List_JJCReward.json.
			UIPanel_JJCTier tiers = Child<UIPanel_JJCTier>(p.gameObject, "panel_JJCTier");
			tiers.txt_S = Children<Text>(tiers.gameObject, "txt_S", 5);
			tiers.img_Icon = Children<Image>(tiers.gameObject, "img_Icon", 5);
		});
	}

	// ---- what the main menu opens by itself ----

	/// <summary>
	/// The 7-day sign-in: one reward icon, count and signed mark per day.
	/// </summary>
	public static GameObject SignUp()
	{
		return Window<UIPanel_SignUp>("panel_SignUp", p =>
		{
			p.m_pop = p.GetComponent<Popup>();
			p.img_GetIcon = Children<Image>(p.gameObject, "img_GetIcon", 7);
			p.txt_Num = Children<Text>(p.gameObject, "txt_Num", 7);
			p.tips_Signed = Objects(p.gameObject, "tips_Signed", 7, false);
			p.tips_PurchasedItem = PurchaseSkin();
			p.panel_OpenEgg = ChestDrop();
		});
	}

	public static GameObject PopupMessage() { return Tip<UIMsg_PopupMessage>("panel_PopUpMessage"); }

	public static GameObject NewItemAvailable() { return Tip<UITips_NewItemAvailable>("tip_NewItemAvailable"); }

	public static GameObject FreeToday() { return Tip<UIPanel_FreeToday>("panel_FreeToday"); }
	// ---------------------------------------------------------------------------------------------
	// Battle: the boss, the flag, the items, the HUD bar and the battle windows
	// ---------------------------------------------------------------------------------------------
	/// <summary>
	/// The boss of the boss maps: the root (tag "Player", collider, PhotonView) with BaseRootManager
	/// and the boss controllers.
	/// </summary>
	public static GameObject BossRig(int bossId)
	{
		return ScenePrefab<BaseRootManager>("Boss_" + bossId, root =>
		{
			GameObject rig = root.gameObject;
			rig.tag = "Player";
			PhotonView view = rig.AddComponent<PhotonView>();
			root.m_CollisionMain = rig.AddComponent<CapsuleCollider>();
			rig.AddComponent<Rigidbody>();
			Steering(rig);
			root.networkListener = rig.GetComponent<BaseNetworkListener>();
			root.networkListener.baseRootManager = root;
			root.timerManager = rig.GetComponent<BaseTimerManager>();
			root.robotAIDetector = rig.AddComponent<BaseRobotAIDetector>();
			root.collisionDetector = rig.AddComponent<BaseCollisionDetector>();
			// BossMainController brings the controllers it requires.
			root.mainController = rig.AddComponent<BossMainController>();
			root.pessiveskillDetector = rig.GetComponent<BasePessiveSkillDetector>();
			root.statusListener = rig.GetComponent<BaseStatusListener>();
			root.damageController = rig.GetComponent<BossDamageController>();
			root.targetController = rig.GetComponent<BossTargetController>();
			root.statusController = rig.GetComponent<BossStatusController>();
			root.effectController = rig.GetComponent<BossEffectController>();
			BossAnimatorController animator = rig.GetComponent<BossAnimatorController>();
			Load("BossAnimatorController", animator);
			root.animatorController = animator;
			BossSkillController skill = rig.GetComponent<BossSkillController>();
			Load("BossSkillController", skill);
			BossSkillPrefabs(skill);
			skill.skillResult = Child<SkillAttribute>(rig, "Skill");
			root.skillController = skill;
			root.skillresultController = rig.GetComponent<BaseSkillResultController>();
			root.weaponController = rig.GetComponent<BossWeaponController>();
			root.transmitController = rig.GetComponent<BaseTransmitController>();
			root.objectsOnBodyController = rig.GetComponent<BaseObjectsOnBodyController>();
			root.movementController = rig.GetComponent<BossMovementController>();
			root.playerFightStatus = rig.GetComponent<BaseMultiplePlayerFightingStatus>();
			view.ObservedComponents.Add(root.networkListener);

			GameObject body = Child(rig, "CharacterMain");
			root.m_CharacterMain = body.transform;
			root.m_FacingMain = body.transform;
			body.AddComponent<Animator>().runtimeAnimatorController = BossAnimator();
			root.effectController.m_Mesh = Child(body, "Mesh").transform;
			GameObject turret = Child(rig, "Turret");
			root.m_Turret = turret.transform;
			root.turretHandler = turret.AddComponent<BossTurretHandler>();
			root.m_MovingTarget = Child(turret, "MovingTarget").transform;
			root.m_FiringTarget = Child(turret, "FiringTarget").transform;
			EngineHost.LeaveEmpty(root, "m_LockingTarget");   // no target until one is chosen
			root.effectController.HUDFollowObject = Child(rig, "HUDFollowObject");
		});
	}

	/// <summary>
	/// The skill prefabs the boss's skill rows hold: BossSkill_Attack in each row of AttackSkills,
	/// BossSkill_Crazy in each row of CrazySkills.
	/// </summary>
	static void BossSkillPrefabs(BossSkillController skill)
	{
		SetSkillPrefab(skill.AttackSkills, BossSkillPrefab("BossSkill_Attack"));
		SetSkillPrefab(skill.CrazySkills, BossSkillPrefab("BossSkill_Crazy"));
	}

	static void SetSkillPrefab(BossSkillHandlerBase[] rows, BossSkillPrefab prefab)
	{
		foreach (BossSkillHandlerBase row in rows)
			foreach (BossSkillHandlerBase.AttackGroup group in row.attackGroup)
				foreach (BossAttackBase one in group.Skills)
					one.skillPrefab = prefab;
	}

	/// <summary>
	/// A boss skill (Data/&lt;name&gt;.json); a move attack carries the hitbox on the boss's body
	/// while it runs.
	/// </summary>
	static BossSkillPrefab BossSkillPrefab(string name)
	{
		return ScenePrefab<BossSkillPrefab>(name, p =>
		{
			Load(name, p);
			if (p.crrtSkill.b_MoveAttack)
				p.crrtSkill.prefabOnBody = BossHitbox();
		}).GetComponent<BossSkillPrefab>();
	}

	/// <summary>
	/// The hitbox a boss's move attack carries on its body: a skill bullet (Damage, Data/BossHitbox.json)
	/// with a trigger collider.
	/// </summary>
	static GameObject BossHitbox()
	{
		return ScenePrefab<BulletBaseManager>("BossHitbox", p => SkillHit(p.gameObject, "BossHitbox", 2f));
	}

	/// <summary>
	/// The boss's animator controller: the clips that lead on to the next (Data/Boss_Animator.json).
	/// </summary>
	static RuntimeAnimatorController BossAnimator()
	{
		RuntimeAnimatorController controller = new RuntimeAnimatorController();
		controller.name = "Boss_Animator";
		Load("Boss_Animator", controller);
		return controller;
	}

	/// <summary>
	/// The flag of the pennon maps that GameMaster_PennonLevel spawns on each flag point.
	/// </summary>
	public static GameObject PennonFlag()
	{
		return ScenePrefab<Pennon_FlagHandler>("flagPrefab", p =>
		{
			p.gameObject.AddComponent<PhotonView>();
			p.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		});
	}

	/// <summary>
	/// An item that PUNPropsControl drops on the map (picked up on contact): what it does from
	/// Data/Item_0.json, and a glow that follows the fighter who took it.
	/// </summary>
	public static GameObject Item()
	{
		return ScenePrefab<ItemBase>("Item_0", p =>
		{
			p.gameObject.AddComponent<SphereCollider>().isTrigger = true;
			Load("Item_0", p);
			p.HitFX = new GameObject[0];
			p.FollowHitterFX = new GameObject[] { EngineHost.CreatePrefab("Item_0_FX") };
			// The effect's sound, played as it appears.
			Prop_AudioClipController sound = p.FollowHitterFX[0].AddComponent<Prop_AudioClipController>();
			sound.audiosource = p.FollowHitterFX[0].AddComponent<AudioSource>();
		});
	}

	/// <summary>
	/// The HP bar each fighter gets (CameraHandler_Bar), with its ammo and reload images.
	/// </summary>
	public static HUD_CharacterHandler Hud()
	{
		return Window<HUD_CharacterHandler>("hudPrefab", p =>
		{
			p.energyBar = Child<EnergyBar>(p.gameObject, "energyBar");
			p.filledRendererUGUI = p.energyBar.gameObject.AddComponent<FilledRendererUGUI>();
			p.energyBarFollowObject = p.energyBar.gameObject.AddComponent<EnergyBarFollowObject>();
			p.HUD_AmmoReload = Grouped<Image>(p.gameObject, "HUD_AmmoReload");
			p.sprite_ContinueKills = new Sprite[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		}).GetComponent<HUD_CharacterHandler>();
	}

	/// <summary>
	/// A short notice of the battle (count down, kills, time), gone after a few seconds.
	/// </summary>
	public static GameObject Notice(string name)
	{
		return Window<destroyMe>(name, p => p.deathtimer = 3f);
	}

	public static GameObject FirstBlood() { return Window<UIPanel_FirstBlood>("killPops_FirstBlood", p => p.gameObject.AddComponent<destroyMe>().deathtimer = 3f); }

	public static GameObject FinishContinueKills()
	{
		return Window<UIPanel_FinishContinueKills>("killPops_FinishContinueKills", p =>
		{
			p.sprite_ContinueKills = new Sprite[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
			p.gameObject.AddComponent<destroyMe>().deathtimer = 3f;
		});
	}

	public static GameObject SelfKilledInfo() { return Tip<UIPanel_SelfKilledInfo>("PlayerKilledInfo"); }
	public static GameObject RevengeState() { return Tip<UIPanel_RevengeState>("PlayerRevengeInfo"); }
	public static GameObject Message() { return Tip<UIPanel_Message>("Panel_Message"); }

	static UISummaryBase[] Summaries(GameObject parent, string name)
	{
		UISummaryBase[] cards = new UISummaryBase[3];
		for (int i = 0; i < cards.Length; i++)
		{
			GameObject card = Child(parent, name + "_" + i);
			cards[i] = new UISummaryBase();
			cards[i].imgs_WeaponIcon = Children<Image>(card, "imgs_WeaponIcon", 3);
			Fill(cards[i], card);
		}
		return cards;
	}

	/// <summary>
	/// The result of a match of several players: the friends' and enemies' cards.
	/// </summary>
	public static GameObject SummaryMultiplayer(string name)
	{
		return Window<UIPanel_Summary_Multipleplayer>(name, p =>
		{
			p.friendSummaries = Summaries(p.gameObject, "friendSummaries");
			p.enemySummaries = Summaries(p.gameObject, "enemySummaries");
			p.tips_BeComplimented = BeComplimented();
		});
	}

	public static GameObject SummaryBoss()
	{
		return Window<UIPanel_Summary_Boss>("FinishPanel_Boss", p =>
		{
			p.friendSummaries = Summaries(p.gameObject, "friendSummaries");
			p.enemySummaries = new UISummaryBase[0];
			p.tips_BeComplimented = BeComplimented();
		});
	}

	public static GameObject SummaryEscape() { return Tip<UIPanel_Summary_Escape>("FinishPanel_Escape"); }

	public static GameObject SummaryCareer() { return Tip<UIPanel_CareerReward>("FinishPanel_Career"); }

	/// <summary>
	/// The first result panel: win or lose, MVP, assists, the kill streak, the fighters' pictures
	/// and the cup change.
	/// </summary>
	public static GameObject SummaryPresum()
	{
		return Window<UIPanel_Summary_Presum>("panel_summary_MVP", p =>
		{
			p.pop = p.GetComponent<Popup>();
			p.vfxes_Win = new GameObject[0];
			p.vfxes_Lose = new GameObject[0];
			p.m_ContinueKillNum = Objects(p.gameObject, "m_ContinueKillNum", 5, false);
			p.img_FullBodyIcon = Children<Image>(p.gameObject, "img_FullBodyIcon", 3);
			p.PlayerSummary = new UISummaryBase();
			p.PlayerSummary.imgs_WeaponIcon = Children<Image>(Child(p.gameObject, "PlayerSummary"), "imgs_WeaponIcon", 3);
			UIPanel_CupChange cup = Child<UIPanel_CupChange>(p.gameObject, "panel_CupStarSum", false);
			cup.panel_Stars = Child(cup.gameObject, "panel_Stars");
			cup.stars = Stars(cup.panel_Stars);
			p.panel_CupStarSum = cup;
		});
	}
}
