// Does the part of the game's Unity scenes, which are not in the project: builds what each level
// holds, with the names, tags, components and field values that the scripts look up. Art and sound
// are blank placeholders that have only a name.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each level's scene directly in code. Objects made through Prefab stay out of the scene
/// and reach play only as clones. Objects made through Place or new GameObject are in the scene
/// from the start. Scripts and tests find objects by these names and tags, so renaming one breaks
/// those lookups.
/// </summary>
public static class Levels {
    /// <summary>
    /// Indexed by level number, and every registered level needs an entry. The title, level 0, gets
    /// the empty briefing.
    /// </summary>
    static readonly string[] m_Briefings = {
        "",
        "Pick up the three assignments and hand them in at the safe zone before the deadline!",
        "New term: three more assignments for the safe zone, and the deadline is coming again!"
    };

    public static void Register() {
        for (int level = 0; level < 3; level++) {
            // The copy gives each lambda its own value. Capturing the shared loop variable would
            // leave all three builders calling Build(3), past the end of m_Briefings.
            int index = level;
            Engine.Levels[index] = () => Build(index);
        }
    }

    static void Build(int level) {
        // The order follows the references: blood comes before the explosion that emits it, and
        // the explosion, fire and corpse come before the unit prefab that holds them.
        GameObject blood = Prefab("Blood", "Untagged");
        blood.AddComponent<BloodExplosionBehaviour>().m_Materials = Materials("Blood", 3);
        ParticleEmitter emitter = blood.AddComponent<ParticleEmitter>();
        emitter.minEmission = 3;
        emitter.maxEmission = 8;
        blood.AddComponent<ParticleRenderer>();

        GameObject explosion = Prefab("HeadExplosion", "Untagged");
        explosion.AddComponent<HeadExplosionBehaviour>().m_BloodEmitter = blood;
        SphereCollider blast = explosion.AddComponent<SphereCollider>();
        blast.radius = 10;
        blast.isTrigger = true;
        // Engine's trigger check gathers only enabled colliders, so this radius-10 blast touches
        // nothing until a script enables it on a clone.
        blast.enabled = false;
        explosion.AddComponent<MeshRenderer>().material = Materials("HeadExplosion", 1)[0];

        GameObject fire = Prefab("Fire", "Untagged");
        fire.AddComponent<MeshRenderer>().material = Materials("Fire", 1)[0];
        GameObject corpse = Prefab("BurningCorpse", "Untagged");
        corpse.AddComponent<BurningCorpse>();

        GameObject unitPrefab = Prefab("Unit", "Unit");
        Unit unit = unitPrefab.AddComponent<Unit>();
        unit.m_Materials = Materials("Student", 4);
        unit.m_Explosion = explosion;
        unit.m_Fire = fire;
        unit.m_FlameCorpse = corpse;
        Body(unitPrefab);

        GameObject chickPrefab = Prefab("HotChick", "Chick");
        HotChick chick = chickPrefab.AddComponent<HotChick>();
        chick.m_Materials = Materials("HotChick", 2);
        chick.m_Explosion = explosion;
        Body(chickPrefab);

        Interface screens = new GameObject("Interface").AddComponent<Interface>();
        screens.m_Logo = new Texture { name = "Logo" };
        screens.m_Style = new GUIStyle();
        screens.m_CenteredStyle = new GUIStyle();
        screens.m_BriefingStyle = new GUIStyle();
        // The title opens on the BEGIN screen, while levels 1 and 2 start in the INGAME state with
        // their briefing.
        screens.m_MenuState = (int)(level == 0 ? Interface.States.BEGIN : Interface.States.INGAME);
        screens.m_MissionBriefing = m_Briefings[level];

        Radio radio = new GameObject("Radio").AddComponent<Radio>();
        radio.m_Screams = Clips("Scream");
        radio.m_Splats = Clips("Splat");
        radio.m_Female = Clips("FemaleScream");
        radio.m_Bonus = Clips("Bonus");

        GameObject spawner = new GameObject("Spawner");
        if (level == 2) {
            Spawner_02 spawner02 = spawner.AddComponent<Spawner_02>();
            spawner02.m_Unit = unitPrefab;
            spawner02.m_HotChick = chickPrefab;
        } else {
            Spawner_01 spawner01 = spawner.AddComponent<Spawner_01>();
            spawner01.m_Unit = unitPrefab;
            spawner01.m_HotChick = chickPrefab;
        }
        // The title stops here: it has a crowd but no hero, safe zone, deadline, assignments or
        // exits.
        if (level == 0) {
            return;
        }

        // The wave stands across the whole map, beyond its -x edge.
        GameObject deadline = Prefab("Deadline", "Deadline");
        // The box is 1200 deep in z, so it covers z from -600 to 600. As a prefab, it stays out of
        // the scene until it is cloned.
        deadline.transform.position = new Vector3(-450, 10, 0);
        deadline.AddComponent<Deadline>().m_Audio = Clips("Deadline")[0];
        Trigger(deadline, new Vector3(20, 40, 1200));

        GameObject safeZoneObject = Place("SafeZone", "SafeZone", 0, 0);
        SafeZoneBehaviour safeZone = safeZoneObject.AddComponent<SafeZoneBehaviour>();
        safeZone.m_GoalTime = 60;
        safeZone.m_Deadline = deadline;
        // The box reaches 30 to each side in x and z. The hero at z -45 has a capsule half size of
        // 5, so it starts outside: 45 is more than 30 + 5.
        Trigger(safeZoneObject, new Vector3(60, 20, 60));

        GameObject heroObject = Place("Hero", "Hero", 0, -45);
        Hero hero = heroObject.AddComponent<Hero>();
        hero.m_Materials = Materials("Hero", 1);
        hero.m_HeroExplosion = blood;
        Body(heroObject);

        // The teacher starts on the safe zone's corner (-30, -30). It has no collider, so it never
        // takes part in trigger checks.
        GameObject teacherObject = Place("Teacher", "Untagged", -30, -30);
        Teacher teacher = teacherObject.AddComponent<Teacher>();
        teacher.m_IsMoving = true;
        teacher.m_Materials = Materials("Teacher", 2);
        teacherObject.AddComponent<Rigidbody>();
        teacherObject.AddComponent<MeshRenderer>();

        foreach (Vector3 spot in new[] { new Vector3(100, 0, 50), new Vector3(-100, 0, 100), new Vector3(50, 0, -100) }) {
            // Each 10-unit box touches the hero when their centres are under 10 apart on every
            // axis: 5 from the box plus 5 from the capsule.
            GameObject assignment = Place("Assignment", "Assignment", spot.x, spot.z);
            assignment.AddComponent<AssignmentBehaviour>();
            Trigger(assignment, new Vector3(10, 10, 10));
        }

        // The door has only its transform and matters by its name, which the tests look up.
        Place("Door", "Untagged", 0, 150);

        GameObject vendingMachine = Place("VendingMachine", "Untagged", 100, -60);
        vendingMachine.AddComponent<VendingMachine>();
        vendingMachine.AddComponent<MeshRenderer>().material = Materials("VendingMachine", 1)[0];
        Trigger(vendingMachine, new Vector3(30, 20, 30));

        GameObject teleporter = Place("Teleporter", "Untagged", 0, 200);
        teleporter.AddComponent<Teleporter>().m_Level = level;
        Trigger(teleporter, new Vector3(20, 20, 20));
    }

    /// <summary>
    /// The GameObject constructor puts the object in the scene, and Engine.Prefab takes it out
    /// again.
    /// </summary>
    static GameObject Prefab(string name, string tag) {
        GameObject go = new GameObject(name);
        go.tag = tag;
        Engine.Prefab(go);
        return go;
    }

    static GameObject Place(string name, string tag, float x, float z) {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, 10, z);
        return go;
    }

    // The rigidbody, capsule and renderer of a walking figure.
    static void Body(GameObject go) {
        go.AddComponent<Rigidbody>();
        // In Engine's overlap check, a capsule of radius 5 counts as a box reaching 5 along every
        // axis.
        go.AddComponent<CapsuleCollider>().radius = 5;
        go.AddComponent<MeshRenderer>();
    }

    static void Trigger(GameObject go, Vector3 size) {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = true;
    }

    static List<Material> Materials(string name, int count) {
        List<Material> materials = new List<Material>();
        for (int i = 0; i < count; i++) {
            // Names count up from name0, so Materials("Student", 4) gives Student0 to Student3.
            materials.Add(new Material { name = name + i });
        }
        return materials;
    }

    static List<AudioClip> Clips(string name) {
        // Each list holds a single clip. Its name is what Engine.Heard records when the clip is
        // played.
        return new List<AudioClip> { new AudioClip { name = name } };
    }
}
