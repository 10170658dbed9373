/*
 * Builds the level scene in code: music first, then the rope with its speed tables, the hoop
 * holder with four birds and seven rings, a camera pair, the rope repositioner with its segment
 * sets and pickup pools, then the ring mover, game manager and touch script, and last a particle
 * effect. Objects that two or more scripts use are created once and handed to each through a
 * chained assignment, so all of those scripts hold the same instance. Each script's own fields are
 * set before Fill is called on it, because Fill only fills fields that are still null and throws
 * on an unset reference to a game script.
 */
using System;
using System.Collections.Generic;
using AdvancedParticleKit;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// A level: the hoop that the bird carries, the moving rope with its pooled segments and
/// pickups, the tutorial cubes, the finish cube, the camera kit and one particle effect.
/// </summary>
public static class LevelScene
{
    public static void Build()
    {
        Music();
        // The game manager is created early, but it is filled only after the ring mover and touch
        // script have given it their shared hand, point and countdown objects.
        GameManager game = Script<GameManager>("GameManager");

        GameObject rope = Obj("rope");
        // RopeMover never goes through Fill, so any field not set in the next lines keeps its
        // default value.
        RopeMover mover = rope.AddComponent<RopeMover>();
        mover.Ropeforwardcube = Obj("Ropeforwardcube").transform;
        mover.Ropeforwardcube.localPosition = new Vector3(0, 0, -10000);
        // The speed table has eleven entries, as allLevelTime below does; the barrier and delay
        // tables have four each.
        mover.speeds = new float[] { 3f, 2f, 2.2f, 2.4f, 2.6f, 2.8f, 3f, 3.2f, 3.4f, 3.6f, 3.8f };
        mover.SpeedBarier = new float[] { 0f, 4f, 5f, 6f };
        mover.speedDelayIncrement = new float[] { 30f, 20f, 15f, 10f };

        GameObject donut = Obj("Donut");
        ropetouch touch = donut.AddComponent<ropetouch>();
        // The ring holder is a child of the donut, so it moves with the donut, and the seven rings
        // are made under it below.
        GameObject ringHolder = Obj("RING", donut.transform);
        GameObject[] birds = new GameObject[4];
        GameObject[] birdsAnim = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Each bird starts hidden. Its animation child is created active, but it stays out of
            // the hierarchy until its bird is shown.
            birds[i] = Obj("bird" + i, donut.transform, null, false, typeof(SkinnedMeshRenderer));
            birdsAnim[i] = Obj("birdanim" + i, birds[i].transform, null, true, typeof(Animation));
        }
        GameObject[] rings = new GameObject[7];
        for (int i = 0; i < 7; i++)
            rings[i] = Obj("ring" + i, ringHolder.transform, null, false);

        // One object carries the camera and its three helper scripts. The copy helper is then
        // pointed from this camera to a child effect camera, so the effect camera follows the main
        // one.
        Camera camera = Obj("Main Camera", null, null, true, typeof(Camera), typeof(AddDepthTexture), typeof(CopyCameraPrameters), typeof(ScreenCapturing)).GetComponent<Camera>();
        camera.transform.position = new Vector3(0, 0.5f, -3f);
        CopyCameraPrameters copy = camera.GetComponent<CopyCameraPrameters>();
        copy.copyFrom = camera;
        copy.copyTo = Obj("effectcamera", camera.transform, null, true, typeof(Camera)).GetComponent<Camera>();

        GameObject repos = Obj("ReposCube", null, null, true, typeof(Collider));
        repos.transform.position = new Vector3(0, 0, -1f);
        RePositionRope stream = repos.AddComponent<RePositionRope>();
        stream.MainRope = rope;
        // The chained assignment makes easyRopes and randmRope the same parent object;
        // Straightropes and strRope share one in the same way.
        stream.easyRopes = stream.randmRope = Segments("easyRopes", 4);
        stream.Straightropes = stream.strRope = Segments("Straightropes", 3);
        // Only the diamond pool is built from pickups with a model child; the other three pools
        // hold plain tagged collider objects. Each pool gets 20 items, except the diamond pool,
        // which gets 40.
        stream.diamondsParent = Pool("Diamond", 40, true);
        stream.PowerParent = Pool("SpeedBoster", 20, false);
        stream.HealthParent = Pool("HealthIncrease", 20, false);
        stream.SpikeParent = Pool("Spike", 20, false);
        stream.compCube = Obj("finish", null, "Complete", false, typeof(Collider));
        // The cherry is built active as a diamond-tagged pickup, then moved under the rope and
        // hidden, so it only appears once a script turns it on.
        stream.cheery = Pickup("cheery", "Diamond", true);
        stream.cheery.transform.SetParent(rope.transform);
        stream.cheery.SetActive(false);
        stream.health = Obj("health", rope.transform, "HealthIncrease", false, typeof(Collider));
        stream.endingRopePos = Obj("endingRopePos", rope.transform).transform;
        stream.midPoint = Obj("midPoint", rope.transform).transform;
        stream.leftPoint = Obj("leftPoint", rope.transform).transform;
        stream.rightPoint = Obj("rightPoint", rope.transform).transform;
        // The two spike points stay at the root, not under the rope; they are tilted 30 degrees
        // either way around z.
        stream.LSpikePos = Obj("LSpikePos").transform;
        stream.LSpikePos.rotation = Quaternion.Euler(0, 0, 30f);
        stream.RSpikePos = Obj("RSpikePos").transform;
        stream.RSpikePos.rotation = Quaternion.Euler(0, 0, -30f);
        stream.allLevelTime = new int[] { 0, 20, 24, 28, 32, 36, 40, 44, 48, 52, 60 };
        // Fill runs only after every explicit field has been set. Any array of RePositionRope that
        // is still null gets length zero, since no sizes are passed.
        Fill(stream);

        RingMover mover2 = Script<RingMover>("RingMover");
        mover2.Donut = donut;
        mover2.mainCamera = camera;
        mover2.upperlimit = 0.3f;
        mover2.lowerlimit = -0.3f;
        mover2.Mainrope = rope;
        // The birds and rings arrays are shared, so the ring mover and the touch script see each
        // other's changes to their elements.
        mover2.birds = touch.birds = birds;
        mover2.rings = touch.rings = rings;
        mover2.birdsanim = birdsAnim;
        // Each Animation comes from the components the bird loop above asked for, so reordering
        // birdsAnim changes which bird each field drives.
        touch.birdanim = birdsAnim[0].GetComponent<Animation>();
        touch.birdanim1 = birdsAnim[1].GetComponent<Animation>();
        touch.birdanim2 = birdsAnim[2].GetComponent<Animation>();
        touch.birdanim3 = birdsAnim[3].GetComponent<Animation>();
        mover2.hand = game.hand = Blank("hand");
        mover2.point = game.point = Blank("point");
        // The tutorial panels start hidden and are shared by the ring mover and the touch script.
        mover2.touchtutorial = touch.touchtutorial = Blank("touchtutorial", false);
        mover2.touchtutorial1 = touch.touchtutorial1 = Blank("touchtutorial1", false);
        mover2.touchbtn = touch.touchbtn = Blank("touchbtn");
        mover2.handmovleft = touch.handmovleft = Blank("handmovleft", false);
        mover2.handmoveright = touch.handmoveright = Blank("handmoveright", false);
        mover2.textpanel = touch.textpanel = Blank("textpanel", false);
        mover2.tutorialtxt = touch.tutorialtxt = With<Text>("tutorialtxt");
        // The colour arrays get four elements each; every other null reference of the ring mover
        // gets a blank named after its field.
        Fill(mover2, new Dictionary<string, int> { { "shadedColor", 4 }, { "transparentColor", 4 } });

        // The three countdown objects start hidden and are shared with the touch script before the
        // game manager is filled.
        game.one = touch.one = Blank("one", false);
        game.two = touch.two = Blank("two", false);
        game.three = touch.three = Blank("three", false);
        // Objects named in the set start hidden; topborder gets three elements and TopTextSprite
        // nine.
        Fill(game,
            new Dictionary<string, int> { { "topborder", 3 }, { "TopTextSprite", 9 } },
            Names("pausepanel", "completpanel", "pausecoinimg", "pausestikeimg", "TIP1", "TIP2", "TIP3", "coinPlusPanel", "StickPlusPanel",
                "dummyimage", "NetText", "Adtext", "coinmoveimg"));

        // The reference to the game manager must be set here, because Fill would throw on a null
        // reference to a game script.
        touch.gmobj = game;
        touch.ReposCube = repos;
        touch.mainrope = rope;
        touch.MR = Obj("MR", rope.transform);
        touch.RING = ringHolder;
        // Every trigger cube is parented to the rope, tagged for its role and hidden until the
        // tutorial or a pickup needs it.
        touch.cube1 = Obj("cube1", rope.transform, "MoveLeft", false, typeof(Collider));
        touch.cube2 = Obj("cube2", rope.transform, "MoveRight", false, typeof(Collider));
        touch.cherrycube = Obj("cherrycube", rope.transform, "cherrycube", false, typeof(Collider));
        touch.stickcube = Obj("stickcube", rope.transform, "stickcube", false, typeof(Collider));
        touch.healthcube = Obj("healthcube", rope.transform, "healthcube", false, typeof(Collider));
        touch.spikecube = Obj("spikecube", rope.transform, "spikecube", false, typeof(Collider));
        touch.boostcube = Obj("boostcube", rope.transform, "boosttag", false, typeof(Collider));
        touch.spike = Obj("spike", rope.transform, "Spike", false, typeof(Collider));
        touch.boostSlider = With<Slider>("boostSlider");
        // The boost slider runs from its default minimum up to 5.
        touch.boostSlider.maxValue = 5f;
        touch.img = With<Image>("img", false);
        touch.endingstoryParticle = With<Image>("endingstoryParticle", false);
        // One type array is shared by four of the extras entries below; Fill only reads it.
        Type[] particle = { typeof(ParticleSystem) };
        // Arrays that are both sized and in the inactive set, such as AllNestLoop, get all ten
        // elements hidden. The extras give each particle field a ParticleSystem up front, and Make
        // then finds it instead of adding a second one.
        Fill(touch,
            new Dictionary<string, int> { { "texture", 6 }, { "AllNestLoop", 10 }, { "AllNestLoopAnim2", 10 }, { "finishtext", 10 }, { "AllEndingPanelTxt", 10 }, { "endingstorybirds", 4 } },
            Names("failpanel", "completepanel", "endingpanel", "Diamondrewardpanel", "doublecoinbtn", "failDangerPanel", "GOTOSHOPPANEL", "Rateuspanel",
                "stickmoveimg", "healthmoveimg", "tutorialspikeparticle", "GIFTEDCOINS", "boostplaying", "completeparticleS", "EndingStoryPanel",
                "dummyimage", "movingcoin", "coinmoveimg", "fillimg1", "fillimg2", "fillimg3", "okbtnreward", "compPbtn", "finishtext",
                "AllNestLoop", "AllNestLoopAnim2", "nextbtn", "respawnbtn", "colorpanel", "BirdParticleS", "dangerExplodeParticleS",
                "DiamondParticleS", "BoostParticleS", "HeatlhParticleS", "snowParticles", "texture", "endingstorybirds", "faillevelstike",
                "failremaininsticks", "totalfailstickimg", "abovestikeimg", "boostBtn", "NetText", "Adtext", "healthimganim", "mouthopen"),
            new Dictionary<string, Type[]>
            {
                { "dangerExplodeParticleS", particle }, { "BirdParticleS", particle }, { "BoostParticleS", particle }, { "HeatlhParticleS", particle },
                { "DiamondParticleS", new[] { typeof(ParticleSystem), typeof(ParticleSystemRenderer) } },
                { "stickmoveimg", new[] { typeof(DOTweenPath) } }, { "healthmoveimg", new[] { typeof(DOTweenPath) } }
            });

        Script<Serialize>("Serialize");
        // Serialize is created but left unfilled; BabyBirdsAnim gets blanks for each of its empty
        // references.
        Fill(Script<BabyBirdsAnim>("BabyBirdsAnim"));
        Effect();
    }

    /// <summary>Segments with children in the order RePositionRope reads: 0 far end, 3 left, 4 middle, 5 right.</summary>
    static GameObject Segments(string name, int count)
    {
        // Children are created in a fixed order (end, model, spare, left, middle, right), so the
        // first segment's child 0 is its end and child 4 its middle. Adding a child in between
        // would shift the indices that RePositionRope reads.
        GameObject parent = Obj(name);
        for (int i = 0; i < count; i++)
        {
            // Segment names are the set name plus an index, for example "easyRopessegment2".
            GameObject segment = Obj(name + "segment" + i, parent.transform, null, true, typeof(Renderer));
            // The tagged end sits 10 units along local z, and the wire, left, middle and right
            // points sit halfway at z 5; left and right are 0.2 to either side.
            Obj("end", segment.transform, "ropeEnders", true, typeof(Collider)).transform.localPosition = new Vector3(0, 0, 10f);
            GameObject model = Obj("model", segment.transform);
            Obj("wire", model.transform, "rope", true, typeof(Collider)).transform.localPosition = new Vector3(0, 0, 5f);
            Obj("spare", segment.transform);
            Obj("left", segment.transform).transform.localPosition = new Vector3(-0.2f, 0, 5f);
            Obj("middle", segment.transform).transform.localPosition = new Vector3(0, 0, 5f);
            Obj("right", segment.transform).transform.localPosition = new Vector3(0.2f, 0, 5f);
        }
        return parent;
    }

    static GameObject Pool(string tag, int count, bool coins)
    {
        // For example, Pool("Spike", 20, false) gives SpikePool with children Spike0 to Spike19,
        // each tagged Spike and active.
        GameObject parent = Obj(tag + "Pool");
        for (int i = 0; i < count; i++)
        {
            GameObject item = coins ? Pickup(tag + i, tag, true) : Obj(tag + i, null, tag, true, typeof(Collider));
            item.transform.SetParent(parent.transform);
        }
        return parent;
    }

    /// <summary>A coin or branch: its glow renderer, and its model as child 0.</summary>
    static GameObject Pickup(string name, string tag, bool active)
    {
        // The collider and renderer sit on the item itself, and the mesh is on its model child.
        GameObject item = Obj(name, null, tag, active, typeof(Collider), typeof(Renderer));
        Obj("model", item.transform, null, true, typeof(MeshFilter), typeof(MeshRenderer));
        return item;
    }

    static void Effect()
    {
        // The emitter sits at (1, 2, 0) and the shared centre at (0, 2, 0), one unit apart, so
        // orbit, gravity and homing all work around a point one unit away.
        GameObject effect = Obj("effect", null, null, true, typeof(ParticleSystem));
        Transform center = Obj("effectcenter").transform;
        center.position = new Vector3(0, 2f, 0);
        effect.transform.position = new Vector3(1f, 2f, 0);
        EmitterRotate rotate = effect.AddComponent<EmitterRotate>();
        rotate.rotateSpeed = new Vector3(0, 90f, 0);
        EmitterRotatePoint orbit = effect.AddComponent<EmitterRotatePoint>();
        orbit.center = center;
        orbit.rotateSpeed = 45f;
        GravityPoint gravity = effect.AddComponent<GravityPoint>();
        gravity.center = center;
        gravity.power = 1f;
        HomingPoint homing = effect.AddComponent<HomingPoint>();
        homing.center = center;
        homing.power = 0.5f;
        homing.accelTime = 1f;
        homing.delay = 0.2f;
        effect.AddComponent<ParticleScaling>().scale = 0.5f;
        // The capture material is created here because nothing fills this component.
        effect.AddComponent<SetCapturedTexture>().material = new Material { name = "effectmaterial" };
        // Play comes after every modifier has been added and pointed at the centre.
        effect.GetComponent<ParticleSystem>().Play();
    }
}
