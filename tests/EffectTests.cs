/*
 * Builds effect scenes from small helpers and checks them after timed runs: the laser with its
 * bounces, a laser cut with its follow-ups, lightning, random and sequenced particles, a blast
 * wave, an earthquake and a hyperspace jump. The helpers make particle holders, long audio clips
 * and a main camera. They also make thin tagged boxes that carry a Receiver to log hits and
 * damage, and a tint material. Set writes non-public fields by reflection where the component
 * exposes none. The constructor zeroes the camera-shake impulse through its static setter before
 * each test, and each test closes with NoErrors.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// The laser, laser cut, lightning, particle effects, blast wave, earthquake and hyperspace.
public class EffectTests : EngineTest {
	public EffectTests() { CameraShake.setCameraShakeImpulseValue(0); }

	static ParticleSystem Ps(Transform parent) { return Child<ParticleSystem>("ps", parent); }

	/// <summary>
	/// An activated MakeParticlesEmit with one child particle system; On checks whether the first
	/// particle system under a component is playing.
	/// </summary>
	static MakeParticlesEmit Fx() {
		var fx = Add<MakeParticlesEmit>("fx");
		Ps(fx.transform);
		Activate(fx);
		return fx;
	}

	static bool On(Component c) { return c.GetComponentInChildren<ParticleSystem>().isPlaying; }

	static AudioSource Src(GameObject go) {
		var s = go.AddComponent<AudioSource>();
		// A nine-second clip outlasts every run in these tests, so a started source still reads as
		// playing.
		s.clip = new AudioClip { length = 9f };
		return s;
	}

	static PlayAudio Sound() {
		var go = Child("sound").gameObject;
		Src(go);
		return go.AddComponent<PlayAudio>();
	}

	static bool Playing(Component c) { return c.GetComponent<AudioSource>().isPlaying; }

	/// <summary>
	/// The camera sits at y 10 and is tagged MainCamera so that Camera.main finds it.
	/// </summary>
	static Camera Cam() {
		var c = Child<Camera>("camera", null, new Vector3(0, 10, 0));
		c.tag = "MainCamera";
		return c;
	}

	/// <summary>
	/// A thin 2 × 2 × 0.1 box named and tagged by tag and turned by yaw, with a Receiver that logs
	/// messages and damage. Its faces lie 0.05 off the centre along its turned z axis.
	/// </summary>
	static Receiver Body(string tag, Vector3 pos, float yaw = 0) {
		var go = Child(tag, null, pos).gameObject;
		go.tag = tag;
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
		go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.1f);
		return go.AddComponent<Receiver>();
	}

	static Material Mat() {
		var m = new Material(Shader.Find("tint"));
		m.SetColor("_TintColor", Color.white);
		return m;
	}

	static void Set(object o, string field, object v) {
		// Looks only for non-public instance fields on the object's runtime type. If the name is
		// not found, GetField returns null and SetValue throws a NullReferenceException.
		o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v);
	}

	/// <summary>
	/// Rises in a straight line from (0, 0) to (1, 1).
	/// </summary>
	static AnimationCurve Linear() { return new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)); }

	/// <summary>
	/// Makes a laser with a main camera. Mirror-tagged bodies bounce the beam, and Energy-tagged
	/// bodies end it on the energy effect. It also gets start, weld and energy effects, a line and
	/// a sound, and starts at the given point.
	/// </summary>
	static Laser MakeLaser(Transform start, int bounces) {
		Cam();
		var l = Add<Laser>("laser");
		l.startPoint = start;
		l.maxBounceCount = bounces;
		l.bounceTags = new[] { "Mirror" };
		l.energyTags = new[] { "Energy" };
		l.c_line = Child<Custom_LineRenderer>("line");
		l.laserStartEffect = Fx();
		l.laserEndEffectWeld = Fx();
		l.laserEndEffectEnergy = Fx();
		l.laserSound = Sound();
		Activate(l);
		return l;
	}

	/// <summary>
	/// The vertex count of the line's mesh. The checks count two vertices per line point and 0 when
	/// nothing is drawn.
	/// </summary>
	static int MeshVertices(Component line) { return line.GetComponent<MeshFilter>().sharedMesh.vertices.Length; }

	[Fact]
	public void J37_LaserReflectsToThePlayerAndSwitchesOff() {
		var laser = MakeLaser(Child("start"), 3);
		// At yaw 135 the mirror's face normal is (0.707, 0, -0.707). The beam coming up +z from
		// the origin meets the face at z 5 - 0.05 / 0.707 ≈ 4.93 and turns to +x. The player
		// turned to yaw 90 has its face at x 3.95.
		Body("Mirror", new Vector3(0, 0, 5), 135);
		var player = Body("Player", new Vector3(4, 0, 5), 90);
		Engine.RunFrames(1);
		laser.setLaserOn();
		Engine.RunSeconds(0.3f);
		Assert.Equal(0, player.damage);	// the beam has not got there yet
		Engine.RunSeconds(1.5f);

		// By 1.8 s the player has taken at least 150 damage, and its last logged message is "on".
		Assert.True(player.damage >= 150);
		Assert.Equal("on", player.log.Last());
		// The beam ends on a body without the Energy tag, so the weld effect plays and the energy
		// effect stays off.
		Assert.True(On(laser.laserStartEffect) && On(laser.laserEndEffectWeld) && !On(laser.laserEndEffectEnergy));
		Assert.True(Vector3.Distance(new Vector3(3.95f, 0, 4.93f), laser.laserEndEffectWeld.transform.position) < 0.01f);	// the mirror face is at z 4.93
		Assert.True(Playing(laser.laserSound));
		Assert.Equal(6, MeshVertices(laser.c_line));	// start, bounce, end

		laser.setLaserOff();
		float damage = player.damage;
		// Ten frames after switching off, no more damage has been dealt, the effects and sound
		// have stopped and the line mesh is empty.
		Engine.RunFrames(10);
		Assert.Equal(damage, player.damage);
		Assert.False(On(laser.laserStartEffect) || On(laser.laserEndEffectWeld) || Playing(laser.laserSound));
		Assert.Equal(0, MeshVertices(laser.c_line));
		NoErrors();
	}

	/// Mirror 1 turns the beam to +x, mirror 2 to -z onto the wall; the bounce limit ends it on mirror 2
	/// as a weld; an energy tag ends it without damage.
	[Theory]
	[InlineData(1, "Wall", "mirror2", false)]
	[InlineData(2, "Wall", "wall", false)]
	[InlineData(2, "Energy", null, true)]
	public void J37_BeamBouncesUpToTheLimitAndEndsOnWeldOrEnergy(int bounces, string wallTag, string damaged, bool energy) {
		var laser = MakeLaser(Child("start"), bounces);
		var hit = new Dictionary<string, Receiver> {
			{ "mirror1", Body("Mirror", new Vector3(0, 0, 5), 135) },
			{ "mirror2", Body("Mirror", new Vector3(5, 0, 5), 45) },
			{ "wall", Body(wallTag, new Vector3(5, 0, 0)) },
		};
		Engine.RunFrames(1);
		laser.setLaserOn();
		Engine.RunSeconds(2.5f);

		// Only the body named in damaged logs "on"; with damaged null, none does.
		foreach (var kv in hit) Assert.Equal(kv.Key == damaged, kv.Value.log.Contains("on"));
		Assert.Equal(energy, On(laser.laserEndEffectEnergy));
		Assert.Equal(!energy, On(laser.laserEndEffectWeld));
		// The energy-tagged wall gets the "energy on" message instead of damage.
		Assert.Equal(energy, hit["wall"].log.Contains("energy on"));
		NoErrors();
	}

	/// <summary>
	/// Holds the parts of a cut scene that the tests check after MakeCut returns.
	/// </summary>
	class CutScene {
		public LaserCut cut;
		public Receiver done;
		public LineRenderer2D ring;
		public Renderer cutRenderer;
	}

	/// A laser device at the origin (yaw root, pitch root, beam start) facing yaw degrees, and a plate
	/// 5 units ahead carrying the LaserCut; the cut notifies LaserCutInside and CoolingDown.
	static CutScene MakeCut(float yaw) {
		var s = new CutScene();
		// The device's yaw root turns the pitch root, and the pitch root carries the beam start.
		// The laser has no bounces.
		var device = Child("device");
		var rootY = Child("rootY", device);
		rootY.localRotation = Quaternion.Euler(0, yaw, 0);
		var rootX = Child("rootX", rootY);
		var start = Child("start", rootX);
		var laser = MakeLaser(start, 0);

		// The cut line is placed at z 4.5, just in front of the plate at z 5. Its renderer uses
		// the tint material that cooling fades.
		var line2D = Child<LineRenderer2D>("cutLine", null, new Vector3(0, 0, 4.5f));
		s.cutRenderer = line2D.gameObject.AddComponent<MeshRenderer>();
		s.cutRenderer.sharedMaterial = Mat();
		s.ring = Child<LineRenderer2D>("ring");
		// The ring follow-up draws one line of 20 points with radius 0.2, which gives the 40
		// vertices checked later.
		var inside = Add<LaserCutInside>("inside");
		inside.lines = new[] { s.ring };
		inside.pointCount = new[] { 20 };
		inside.lRadius = new[] { 0.2f };
		// Cooling fades the cut line over 1 s along a linear curve and then notifies done.
		var cool = Add<CoolingDown>("cooling");
		cool.laserCutRenderer = new[] { s.cutRenderer };
		cool.coolingTime = 1;
		cool.coolingCurve = Linear();
		s.done = Child<Receiver>("done");
		cool.tOnCoolingDone = new[] { s.done.transform };

		s.cut = Add<LaserCut>("plate");
		s.cut.transform.position = new Vector3(0, 0, 5);
		// The plate's MeshCollider is what the beam must hit. The cut turns it off when finished.
		s.cut.raycastNeedCollider = s.cut.gameObject.AddComponent<MeshCollider>();
		s.cut.parentLaserDeviceModelRot = device;
		s.cut.laser = laser;
		s.cut.startPointLaser = start;
		s.cut.rootX = rootX;
		s.cut.rootY = rootY;
		s.cut.trackingPoint = Child("tracking", s.cut.transform);
		// The cut is a circle of radius 0.3 traced in 1 s with 10 points. When it is done it
		// notifies the ring and cooling objects.
		s.cut.cutRadius = 0.3f;
		s.cut.cutTime = 1;
		s.cut.positionByTimeCurve = Linear();
		s.cut.pointCount = 10;
		s.cut.line2D = line2D;
		s.cut.OnLaserDone = new[] { inside.transform, cool.transform };
		Activate(inside, cool, s.cut);
		Engine.RunFrames(1);
		return s;
	}

	[Fact]
	public void J38_LaserCutAimsCutsTheCircleThenRingsAndCoolingFollow() {
		// The device starts turned 20 degrees away from the plate, so the cut first turns it to
		// aim.
		var s = MakeCut(20);
		s.cut.prepareLaser();
		Engine.RunSeconds(1);
		Assert.False(s.cut.laser.isRaycasting);	// still aiming
		Engine.RunSeconds(4.5f);
		Assert.True(s.cut.laser.isRaycasting);
		// A few seconds in, the beam is on and only part of the circle has been drawn.
		Assert.InRange(MeshVertices(s.cut.line2D), 4, 20);	// part of the circle

		Engine.RunSeconds(3);
		Assert.Equal(2 * 12, MeshVertices(s.cut.line2D));	// 11 points closed back to the first
		Assert.True(s.cut.line2D.isCircle);
		Assert.False(s.cut.laser.isRaycasting);
		// When the circle is finished, the beam and the plate's collider are off and the ring is
		// drawn. After cooling, the cut line's tint alpha is 0, its renderer is off and done has
		// logged "exec" once.
		Assert.False(s.cut.raycastNeedCollider.enabled);
		Assert.Equal(40, MeshVertices(s.ring));
		Assert.Equal(0, s.cutRenderer.material.GetColor("_TintColor").a);
		Assert.False(s.cutRenderer.enabled);
		Assert.Equal(new[] { "exec" }, s.done.log);
		NoErrors();
	}

	[Fact]
	public void J38_CutDoesNotAdvanceWhileTheLaserMisses() {
		var s = MakeCut(180);	// the device faces away from the plate
		s.cut.startLaserCut();
		Engine.RunSeconds(3);

		Assert.True(s.cut.laser.isRaycasting);
		// While the beam misses, the tracking point stays at its start, nothing is drawn and
		// nothing is notified.
		Assert.Equal(Vector3.zero, s.cut.trackingPoint.localPosition);
		Assert.Equal(0, MeshVertices(s.cut.line2D));
		Assert.Empty(s.done.log);

		s.cut.rootY.localRotation = Quaternion.identity;	// now it hits: the cut starts from the beginning
		Engine.RunSeconds(0.8f);
		Assert.InRange(MeshVertices(s.cut.line2D), 4, 20);
		Assert.False(s.cut.line2D.isCircle);
		NoErrors();
	}

	/// <summary>
	/// A LightningSv2 with its own line, a tint material and an end point 4 ahead. destroyOnEnd is
	/// false, so the bolt is not destroyed at its end.
	/// </summary>
	static Transform Bolt(string name) {
		var go = Child(name).gameObject;
		var bolt = go.AddComponent<LightningSv2>();
		bolt.destroyOnEnd = false;
		bolt.line = go.AddComponent<LineRenderer>();
		bolt.line.sharedMaterial = Mat();
		bolt.endPoint = Child("end", go.transform, new Vector3(0, 0, 4));
		return go.transform;
	}

	[Fact]
	public void J39_LightningStrikesTheTargetWithBurstsLightsExplosionAndShake() {
		var camera = Cam().gameObject.AddComponent<CameraShake>();
		// The prefabs holder sits at y -50, away from the scene; it provides the audio, the burst
		// particles, the light and the bolts.
		var prefabs = Child<ElectricPrefabs>("prefabs", null, new Vector3(0, -50, 0));
		Src((prefabs.lightningAudioNormal = Child("audio")).gameObject);
		Ps(prefabs.electricBurst = Child("burst"));
		var light = Child("light").gameObject;
		light.AddComponent<FireLight>();
		light.GetComponent<Light>().enabled = false;
		prefabs.LightningLightMaxIntensity = light.transform;
		// Two direction bolts and one medium bolt; the manager's main type is set to Direction
		// below.
		prefabs.directionPrefabs = new[] { Bolt("boltA"), Bolt("boltB") };
		prefabs.mediumPrefabs = new[] { Bolt("boltM") };

		// The player is 6 ahead of the manager at the origin and has a gravity-free rigidbody, so
		// its velocity shows the push.
		var player = Child("Player", null, new Vector3(0, 0, 6)).gameObject;
		player.tag = "Player";
		player.AddComponent<SphereCollider>();
		player.AddComponent<Rigidbody>().useGravity = false;
		var hurt = player.AddComponent<Receiver>();

		var manager = Add<LightningManager>("manager");
		var spawn = Child("spawn", manager.transform);
		var second = Child<SecondaryLightning>("second");
		var shake = Child<CameraShakeInvoke>("shake");
		shake.impulseValue = 5;
		var explosion = Fx();
		// These manager fields are non-public, so Set writes them by reflection.
		Set(manager, "ePrefabs", prefabs);
		Set(manager, "l_typeMain", LightningType.Direction);
		Set(manager, "target", player.transform);
		Set(manager, "spawnPoint", spawn);
		Set(manager, "shake", shake);
		Set(manager, "explosion", explosion);
		Set(manager, "secondLightning", second);
		Activate(manager);
		Engine.RunFrames(1);
		// Nothing is spawned before the first emit.
		Assert.Empty(spawn.GetComponentsInChildren<LightningSv2>());

		manager.emitOneTime();
		// Two frames after emitOneTime, the spawn point plays the strike sound.
		Engine.RunFrames(2);
		Assert.True(spawn.GetComponentInChildren<AudioSource>().isPlaying);
		var bolts = spawn.GetComponentsInChildren<LightningSv2>();
		Assert.Equal(3, bolts.Length);	// the main bolt and two secondary ones
		// One bolt ends exactly on the player, with every particle system under it playing.
		Assert.Contains(bolts, b => b.endPoint.position == player.transform.position && b.GetComponentsInChildren<ParticleSystem>().All(p => p.isPlaying));
		Assert.NotEmpty(spawn.GetComponentsInChildren<Light>());
		// At least one light is spawned and every spawned light is on.
		Assert.All(spawn.GetComponentsInChildren<Light>(), l => Assert.True(l.enabled));
		Assert.True(On(explosion));
		// The explosion plays and the camera has been shaken. The player takes at least 150 damage
		// and is pushed along +z faster than 5.
		Assert.True(Quaternion.Angle(Quaternion.identity, camera.transform.rotation) > 0.1f);
		Assert.True(hurt.damage >= 150);
		Assert.True(player.GetComponent<Rigidbody>().velocity.z > 5);

		Engine.RunSeconds(0.5f);
		Assert.Empty(spawn.GetComponentsInChildren<LightningSv2>());	// the bolts are over
		NoErrors();
	}

	[Fact]
	public void LoopedBoltStrikesAgainAfterItsDelay() {
		var bolt = Bolt("bolt").GetComponent<LightningSv2>();
		// Neither deactivating nor destroying at the end keeps this bolt alive between strikes.
		bolt.deactivateOnEnd = false;
		bolt.playerOnAwake = true;
		// Half a second takes the bolt past its lifeTime, and the next second covers the wait
		// before it strikes again.
		Engine.RunSeconds(0.5f);
		Assert.True(bolt.animationTime > bolt.lifeTime);	// over, waiting its 1 s delay
		Engine.RunSeconds(1f);
		Assert.True(bolt.animationTime < bolt.lifeTime);	// struck again
		NoErrors();
	}

	[Fact]
	public void J40_RandomParticlesEmitWithLightAndAudioAndLoopUntilStopped() {
		var fx = Add<MakeParticlesRandom>("random");
		fx.emitOnStart = false;
		// The delay is fixed at 1 s. Because emitOnStart is off, nothing plays until a call.
		fx.minDelay = fx.maxDelay = 1;
		var ps = Ps(fx.transform);
		ps.duration = 1;
		fx.m_light = Child<FireLight>("light");
		fx.m_light.GetComponent<Light>().enabled = false;
		fx.randomAudio = Child<PlayRandomAudio>("audio");
		// Two clips of 0.5 s; each emit picks one of them.
		var clips = new[] { new AudioClip { length = 0.5f }, new AudioClip { length = 0.5f } };
		fx.randomAudio.clips = clips;
		var audio = fx.randomAudio.gameObject.AddComponent<AudioSource>();
		Activate(fx);
		// Two seconds without a call leaves the particles idle.
		Engine.RunSeconds(2);
		Assert.False(ps.isPlaying);

		// One emit starts the particles, the light and a sound whose clip is one of the two.
		fx.emitOneTime();
		Assert.True(ps.isPlaying && fx.m_light.GetComponent<Light>().enabled && audio.isPlaying);
		Assert.Contains(audio.clip, clips);
		Engine.RunSeconds(1.5f);
		Assert.False(ps.isPlaying);	// one run only

		// The loop restarts the 1 s particle run after each delay, until stopLoopEmit.
		fx.emitLoop();
		Engine.RunSeconds(3.5f);
		Assert.True(ps.isPlaying);	// restarted after each 1 s run
		fx.stopLoopEmit();
		// Two seconds after stopping, neither particles nor sound are playing.
		Engine.RunSeconds(2);
		Assert.False(ps.isPlaying || audio.isPlaying);
		NoErrors();
	}

	[Fact]
	public void J41_SequenceEmitsEachEffectAfterItsWaitAndEndStopsThem() {
		var a = Fx();
		var b = Fx();
		var seq = Add<SequentiallyEmitting>("sequence");
		seq.effects = new[] {
			new SequentiallyEmitting.EffectProperties { effect = a.transform, waitTime = 0.5f },
			new SequentiallyEmitting.EffectProperties { effect = b.transform, waitTime = 1f, isLooped = true },
		};
		Activate(seq);
		Engine.RunFrames(1);

		seq.SendMessage("fcExucuteFunctions");
		// At 0.4 s effect a has not started; at 0.6 s it has, and b has not.
		Engine.RunSeconds(0.4f);
		Assert.False(On(a));
		Engine.RunSeconds(0.2f);
		Assert.True(On(a) && !On(b));
		Engine.RunSeconds(1);
		Assert.True(On(b));

		// Setting the status to End and executing again starts the ending pass over the effects.
		seq.currStatus = TimeStatus.End;
		seq.SendMessage("fcExucuteFunctions");
		Engine.RunSeconds(0.6f);
		// Part-way through the end pass, a has stopped while b is still on. Another second later b
		// has stopped too, and isCanceled is 1.
		Assert.True(!On(a) && On(b));
		Engine.RunSeconds(1);
		Assert.False(On(b));
		Assert.Equal(1, seq.isCanceled);
		NoErrors();
	}

	[Fact]
	public void J42_BlastWaveMovesGrowsPushesAndHurtsThePlayer() {
		var blast = Add<ParticlesColliderController>("blast");
		var sphere = Child("sphere", blast.transform).gameObject;
		sphere.AddComponent<SphereCollider>().isTrigger = true;
		// The blast sphere is a trigger that reacts only to Player-tagged bodies.
		sphere.AddComponent<TriggerColliderChild>().reactTags = new[] { "Player" };
		blast.tCollider = sphere.transform;
		blast.pointA = Child("a");
		blast.pointB = Child("b", null, new Vector3(0, 0, 4));
		// The blast's damage flag and end radius are non-public, so they are set by reflection.
		Set(blast, "applyDamage", true);
		Set(blast, "endRadius", 3f);
		var player = Body("Player", new Vector3(0, 0, 2.5f));
		var rb = player.gameObject.AddComponent<Rigidbody>();
		rb.useGravity = false;
		Activate(blast);
		// Two frames after activation the sphere's collider is still off, before any animation.
		Engine.RunFrames(2);
		Assert.False(sphere.GetComponent<SphereCollider>().enabled);

		blast.startAnimation();
		Engine.RunSeconds(0.5f);
		// Half a second in, the sphere is about 2 along the 4-unit path with a radius near 2, so
		// it holds the player at z 2.5. The player is listed among the trigger objects, pushed
		// along +z and damaged.
		Assert.InRange(sphere.transform.position.z, 1.8f, 2.2f);
		Assert.InRange(sphere.GetComponent<SphereCollider>().radius, 1.8f, 2.2f);
		Assert.Contains(player.transform, blast.GetComponent<TriggerColliderParent>().triggerObjects);
		Assert.True(rb.velocity.z > 0);
		Assert.True(player.damage > 0);

		Engine.RunSeconds(0.6f);
		// After the run the collider is off and the sphere has been moved up to y 50 or above.
		Assert.False(sphere.GetComponent<SphereCollider>().enabled);
		Assert.True(sphere.transform.position.y >= 50);
		NoErrors();
	}

	[Fact]
	public void J43_EarthquakePlaysItsSoundAndShakesTheCameraForItsDuration() {
		var camera = Cam().gameObject.AddComponent<CameraShake>();
		var quake = Add<EarthquakeShake>("quake");
		quake.shakeAudio = Sound();
		// The curve holds the shake at full strength for the whole 1 s duration.
		quake.shakeCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
		quake.shakeDuration = 1;
		Activate(quake);
		Engine.RunFrames(2);
		// Two frames in, the camera is still unrotated.
		Assert.Equal(Quaternion.identity, camera.transform.rotation);

		// The quake is started by message; its sound begins at once.
		quake.gameObject.SendMessage("startEarthquake");
		Assert.True(Playing(quake.shakeAudio));
		Engine.RunSeconds(0.9f);
		// Near the end of the duration the camera is visibly rotated.
		Assert.True(Quaternion.Angle(Quaternion.identity, camera.transform.rotation) > 0.01f);
		Engine.RunSeconds(0.7f);	// after the duration the impulse (1) fades by 2 a second
		Assert.True(Quaternion.Angle(Quaternion.identity, camera.transform.rotation) < 0.001f);
		NoErrors();
	}

	[Fact]
	public void J44_HyperSpaceStretchesNotifiesFadesAndHides() {
		var hyper = Add<HyperSpaceGame>("hyper");
		// The hyperspace animation runs for 1 s.
		hyper.animationTime = 1;
		hyper.renderer = Child<ParticleSystemRenderer>("streaks");
		hyper.rendererStarsStatic = Child<ParticleSystemRenderer>("stars");
		hyper.rendererStarsStatic.sharedMaterial = Mat();
		var entered = Child<Receiver>("entered");
		hyper.OnHyperSpaceEnteredT = entered.transform;
		Activate(hyper);
		Engine.RunFrames(1);

		hyper.startHyperSpace();
		// At 0.4 s the streaks' length scale is between -80 and -60 and the entered receiver has
		// not been notified.
		Engine.RunSeconds(0.4f);
		Assert.InRange(hyper.renderer.lengthScale, -80f, -60f);
		Assert.Empty(entered.log);
		Engine.RunSeconds(0.4f);
		// By 0.8 s entered has been notified once and the static stars' tint alpha is part-way
		// faded.
		Assert.Equal(new[] { "exec" }, entered.log);
		Assert.InRange(hyper.rendererStarsStatic.material.GetColor("_TintColor").a, 0.2f, 0.9f);
		Engine.RunSeconds(0.4f);
		// By 1.2 s the stars' alpha is under 0.1 and both renderers' objects are hidden. entered
		// still has exactly one "exec".
		Assert.True(hyper.rendererStarsStatic.material.GetColor("_TintColor").a < 0.1f);
		Assert.False(hyper.renderer.gameObject.activeSelf || hyper.rendererStarsStatic.gameObject.activeSelf);
		Assert.Equal(new[] { "exec" }, entered.log);
		NoErrors();
	}
}
