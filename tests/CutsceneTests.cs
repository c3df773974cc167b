/*
 * Runs the game's fade, intro, graphics-quality, sign-rotation, spline and cryo-chamber components
 * inside the simulated engine that EngineTest supplies. Each test builds a small scene with Add
 * and Child, wires component fields by hand and activates it. It then advances time with
 * Engine.RunSeconds or Engine.RunFrames and checks alphas, active flags, shaders, transforms,
 * playing clips and Receiver counts. The builders CanvasFade, Quality and Player store what they
 * create in fixture fields, so a test must call its builder before it reads those fields. Save and
 * load are driven by sending fcSaveGame and fcLoadGame with a slot string.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// Fades, the intro, graphics quality, rotating signs, the cryo chamber cutscenes and splines.
public class CutsceneTests : EngineTest {
	/// <summary>
	/// Bare component handed to the quality settings as its motion blur, bloom and
	/// ambient-occlusion effects; the tests read nothing from it but enabled.
	/// </summary>
	public class Effect : MonoBehaviour {
	}

	/// <summary>
	/// Compares by distance and passes below 0.01, because rotated and interpolated positions carry
	/// float error: (0, 0, 1) against (0.005, 0, 1) passes. On failure the message prints both
	/// vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) {
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
	}

	// ---- fades ----

	CanvasGroup group;
	/// <summary>
	/// Set by CanvasFade and read after the fade runs. The intro and sleep tests also point end at
	/// their own Receiver, whose count is the number of end notifications that arrived.
	/// </summary>
	Image image;
	Receiver end;

	/// <summary>
	/// Starts the group at alpha 0.6 and the red image at alpha 0.8, the exact values loadOriColors
	/// is later expected to bring back, and wires a Receiver child as onFadeOutEnd. Every field is
	/// wired before Activate.
	/// </summary>
	CanvasGroupAlpha CanvasFade() {
		var fade = Add<CanvasGroupAlpha>("Fade");
		group = Child<CanvasGroup>("Group", fade.transform);
		group.alpha = 0.6f;
		image = Child<Image>("Image", fade.transform);
		image.color = new Color(1f, 0f, 0f, 0.8f);
		fade.cGroups = new[] { group };
		fade.images = new[] { image };
		end = Child<Receiver>("End", fade.transform);
		fade.onFadeOutEnd = end.transform;
		Activate(fade);
		return fade;
	}

	[Fact]
	public void J45_CanvasFade_HidesGroupsAndImagesNotifiesAndRestores() {
		CanvasGroupAlpha fade = CanvasFade();
		fade.startFadeOut();
		// At 2.3 s the fade should be under way but unfinished, with alpha strictly between its
		// start of 0.6 and zero. By 4.3 s in all it must be done, with both objects deactivated
		// and the end notified exactly once.
		Engine.RunSeconds(2.3f);
		Assert.InRange(group.alpha, 0.01f, 0.59f);
		Engine.RunSeconds(2f);
		Assert.Equal(0f, group.alpha);
		Assert.Equal(0f, image.color.a);
		Assert.False(group.gameObject.activeSelf);
		Assert.False(image.gameObject.activeSelf);
		Assert.Equal(1, end.count);
		// Restoring after a finished fade must give back the saved alpha and colour exactly;
		// Assert.Equal applies no tolerance.
		fade.loadOriColors();
		Assert.Equal(0.6f, group.alpha);
		Assert.Equal(new Color(1f, 0f, 0f, 0.8f), image.color);
		NoErrors();
	}

	[Fact]
	public void CanvasFade_RestoreDuringTheFadeStopsIt() {
		CanvasGroupAlpha fade = CanvasFade();
		fade.startFadeOut();
		Engine.RunSeconds(2.2f);
		// The restore comes at 2.2 s, mid-fade, and the run then passes the 4.3 s by which the
		// fade would be over. Values stay put, the group stays active and no end arrives, so the
		// restore has to stop the running fade.
		fade.loadOriColors();
		Engine.RunSeconds(3f);
		Assert.Equal(0.6f, group.alpha);
		Assert.Equal(0.8f, image.color.a);
		Assert.True(group.gameObject.activeSelf);
		Assert.Equal(0, end.count);
	}

	[Fact]
	public void CanvasFade_LoadHidesOnlyWhatWasSavedHidden() {
		CanvasGroupAlpha fade = CanvasFade();
		fade.SendMessage("fcLoadGame", "0");
		Assert.True(group.gameObject.activeSelf);
		fade.startFadeOut();
		Engine.RunSeconds(4.5f);
		fade.SendMessage("fcSaveGame", "0");
		// The fade is rebuilt after Engine.Reset, so the hidden group and image can only come from
		// loading what the finished fade saved in slot "0". Before any save, the same load left
		// the group shown.
		Engine.Reset();
		fade = CanvasFade();
		fade.SendMessage("fcLoadGame", "0");
		Assert.False(group.gameObject.activeSelf);
		Assert.False(image.gameObject.activeSelf);
	}

	[Fact]
	public void J46_IntroFadeout_FadesEndsTheIntroNotifiesAndGoes() {
		var intro = Add<IntroText>("Intro");
		var text = Child<Text>("Title", intro.transform);
		text.text = "intro";
		text.color = new Color(1f, 1f, 0f, 1f);
		var logo = Child<Image>("Logo", intro.transform);
		var fade = Add<IntroFadeout>("Fadeout");
		end = Add<Receiver>("End");
		fade.intro = intro;
		fade.introText = new[] { text };
		fade.introImages = new[] { logo };
		fade.endTransform = end.transform;
		fade.waitForStartFadeOut = 1f;
		fade.fadeoutSpeed = 2f;
		Activate(intro, fade, end);
		// One frame runs before startFadeout, so the fade begins on components that have already
		// had their first update.
		Engine.RunFrames(1);
		fade.startFadeout();
		Engine.RunSeconds(1.25f);
		// The 0.3 to 0.7 window brackets 0.5. That is what a 1 s wait, followed by alpha falling
		// at fadeoutSpeed 2 per second, leaves after 1.25 s: 0.25 × 2 = 0.5 gone. The intro must
		// still be active.
		Assert.InRange(text.color.a, 0.3f, 0.7f);
		Assert.True(intro.isActive);
		Engine.RunSeconds(0.5f);
		// By 1.75 s the text must be emptied and transparent, while the logo is checked for
		// Color.black rather than a zero alpha. The intro must be inactive and the end notified
		// once.
		Assert.Equal("", text.text);
		Assert.Equal(new Color(1f, 1f, 0f, 0f), text.color);
		Assert.Equal(Color.black, logo.color);
		Assert.False(intro.isActive);
		Assert.Equal(1, end.count);
		// Uses == null rather than Assert.Null because the check relies on Unity-style equality,
		// where a destroyed component compares equal to null although the reference itself is not
		// null.
		Assert.True(fade == null);
		NoErrors();
	}

	// ---- graphics quality ----

	qualitySettings quality;
	Light lamp, storedLamp;
	Renderer color, colorSkinned, specular, specularSkinned, lit, glass, bumped;
	/// <summary>
	/// Each model starts on this shader with a bump map and a bump scale of 1, so a test can tell
	/// which models the settings changed.
	/// </summary>
	readonly Shader original = Shader.Find("Bumped");
	readonly Texture normalMap = new Texture();

	/// <summary>
	/// Creates a renderer of type R named after S, gives it a fresh material so no two models share
	/// one, and adds S. The tests show what each S brings: a shader swap, a colour, bump map
	/// removal or a flattened bump scale.
	/// </summary>
	Renderer Model<S, R>(Transform parent) where S : MonoBehaviour where R : Renderer {
		var r = Child<R>(typeof(S).Name, parent);
		r.sharedMaterial = new Material(original);
		r.sharedMaterial.SetTexture("_BumpMap", normalMap);
		r.sharedMaterial.SetFloat("_BumpScale", 1f);
		r.gameObject.AddComponent<S>();
		return r;
	}

	/// <summary>
	/// Writes the pairs to PlayerPrefs before qualitySettings exists, then wires its effects,
	/// camera, shaders, lights and models. It runs 0.5 s so the settings are applied before the
	/// test asserts. Called with no pairs, it writes nothing.
	/// </summary>
	void Quality(params (string key, int value)[] saved) {
		foreach (var p in saved) PlayerPrefs.SetInt(p.key, p.value);
		quality = Add<qualitySettings>("Quality");
		Transform level = quality.transform;
		quality.myCamMotBlur = Child<Effect>("Blur", level);
		quality.myBloom = Child<Effect>("Bloom", level);
		quality.myAO = Child<Effect>("AO", level);
		quality.mainCamera = Child<Camera>("Camera", level);
		quality.myStandardShader = Shader.Find("Standard");
		quality.myStandardShaderSpecular = Shader.Find("Standard (Specular setup)");
		quality.ambientColor = new Color(0.2f, 0.3f, 0.4f, 1f);
		quality.lightingParent = Child("Lights", level).gameObject;
		lamp = Child<Light>("Lamp", quality.lightingParent.transform);
		storedLamp = Child<Light>("Stored", quality.lightingParent.transform);
		// The stored lamp starts inactive. J47 expects it set up exactly like the active lamp, so
		// the settings must reach inactive lights too.
		storedLamp.gameObject.SetActive(false);
		Transform models = Child("Models", level);
		quality.meshRenderersParent = models.gameObject;
		color = Model<vertextLightingModelsColor, MeshRenderer>(models);
		colorSkinned = Model<vertextLightingModelsColor, SkinnedMeshRenderer>(models);
		specular = Model<vertextLightingModelsColorSpecular, MeshRenderer>(models);
		specularSkinned = Model<vertextLightingModelsColorSpecular, SkinnedMeshRenderer>(models);
		// Only the non-skinned colour and specular models get green. J47 expects it on their
		// materials' _Color; with no saved values it is not applied.
		color.GetComponent<vertextLightingModelsColor>().vertextLightingNewColor = Color.green;
		specular.GetComponent<vertextLightingModelsColorSpecular>().vertextLightingNewColor = Color.green;
		lit = Model<verterLightingObjectLight, MeshRenderer>(models);
		glass = Model<vertexLightingGlass, MeshRenderer>(models);
		bumped = Model<normalMapsQuality, MeshRenderer>(models);
		Activate(quality);
		Engine.RunSeconds(0.5f);
	}

	[Fact]
	public void J47_GraphicsQuality_FollowsTheSavedSettings() {
		// Expected results: renderingPathData 0 gives VertexLit, lightingQualityData 2 gives
		// ForcePixel lights and shadowQualityData 2 gives soft shadows. hdrData 1 turns on HDR,
		// and normalMapsData 0 swaps in the Standard shaders and drops the bump maps.
		Quality(("cameraMotionData", 1), ("bloomData", 1), ("ssaoData", 1), ("softParticlesData", 1),
			("renderingPathData", 0), ("lightingQualityData", 2), ("shadowQualityData", 2), ("normalMapsData", 0), ("hdrData", 1));
		Assert.True(quality.myCamMotBlur.enabled);
		Assert.True(quality.myBloom.enabled);
		Assert.False(quality.myAO.enabled);
		Assert.True(quality.mainCamera.hdr);
		Assert.Equal(RenderingPath.VertexLit, quality.mainCamera.renderingPath);
		Assert.Equal(DepthTextureMode.Depth, quality.mainCamera.depthTextureMode);
		Assert.Equal(quality.ambientColor, RenderSettings.ambientLight);
		foreach (Light l in new[] { lamp, storedLamp }) {
			Assert.True(l.enabled);
			Assert.Equal(LightRenderMode.ForcePixel, l.renderMode);
			Assert.Equal(LightShadows.Soft, l.shadows);
		}
		Assert.Equal(quality.myStandardShader, color.sharedMaterial.shader);
		Assert.Equal(quality.myStandardShaderSpecular, specular.sharedMaterial.shader);
		Assert.Equal(Color.green, color.sharedMaterial.GetColor("_Color"));
		Assert.Equal(Color.green, specular.sharedMaterial.GetColor("_Color"));
		Assert.Null(bumped.sharedMaterial.GetTexture("_BumpMap"));
		Assert.Equal("Legacy Shaders/VertexLit", lit.sharedMaterial.shader.name);
		Assert.Equal("GUI/Text Shader", glass.sharedMaterial.shader.name);
		NoErrors();
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void NormalMaps_OffSwapsShadersAndDropsBumpMaps_OnKeepsThem(int normalMaps) {
		Quality(("normalMapsData", normalMaps), ("softParticlesData", 1));
		// With soft particles on, normal maps off must give a Depth texture and on must give
		// DepthNormals. Off also replaces the Bumped shader on the colour and specular models and
		// strips _BumpMap from them and from the bumped model; on leaves every material as built.
		bool off = normalMaps == 0;
		Assert.Equal(off ? DepthTextureMode.Depth : DepthTextureMode.DepthNormals, quality.mainCamera.depthTextureMode);
		Assert.Equal(off ? quality.myStandardShader : original, color.sharedMaterial.shader);
		Assert.Equal(off ? quality.myStandardShader : original, colorSkinned.sharedMaterial.shader);
		Assert.Equal(off ? quality.myStandardShaderSpecular : original, specular.sharedMaterial.shader);
		foreach (Renderer r in new[] { color, colorSkinned, specular, bumped }) {
			Assert.Equal(off ? null : normalMap, r.sharedMaterial.GetTexture("_BumpMap"));
		}
		// The skinned specular model only flattens its bumps.
		Assert.Equal(off ? 0f : 1f, specularSkinned.sharedMaterial.GetFloat("_BumpScale"));
		Assert.Equal(original, specularSkinned.sharedMaterial.shader);
		Assert.Equal(normalMap, specularSkinned.sharedMaterial.GetTexture("_BumpMap"));
		NoErrors();
	}

	[Fact]
	public void GraphicsQuality_WithoutSavedValuesEffectsAreOffAndShadersKept() {
		// With nothing saved, effects and HDR stay off, the path stays Forward, there is no depth
		// texture or shadow, and the Bumped shader is kept. _Color still reads all zero, so the
		// green was never applied.
		Quality();
		Assert.False(quality.myCamMotBlur.enabled);
		Assert.False(quality.myBloom.enabled);
		Assert.False(quality.mainCamera.hdr);
		Assert.Equal(RenderingPath.Forward, quality.mainCamera.renderingPath);
		Assert.Equal(DepthTextureMode.None, quality.mainCamera.depthTextureMode);
		Assert.Equal(LightShadows.None, lamp.shadows);
		foreach (Renderer r in new[] { color, lit, glass }) {
			Assert.Equal(original, r.sharedMaterial.shader);
		}
		Assert.Equal(new Color(0f, 0f, 0f, 0f), color.sharedMaterial.GetColor("_Color"));
	}

	[Theory]
	[InlineData(2, 0, RenderingPath.DeferredLighting)]
	[InlineData(3, 1, RenderingPath.DeferredShading)]
	[InlineData(7, 1, RenderingPath.UsePlayerSettings)]
	public void GraphicsQuality_RenderingPathsAndLightLevels(int path, int lighting, RenderingPath expected) {
		// Path 2 must give DeferredLighting, 3 DeferredShading and 7, outside those,
		// UsePlayerSettings. Lighting 0 switches the lamp off, and with shadowQualityData 1 a lit
		// lamp gets hard shadows.
		Quality(("renderingPathData", path), ("lightingQualityData", lighting), ("shadowQualityData", 1));
		Assert.Equal(expected, quality.mainCamera.renderingPath);
		Assert.Equal(lighting > 0, lamp.enabled);
		// Lights switched off keep their shadows.
		Assert.Equal(lighting > 0 ? LightShadows.Hard : LightShadows.None, lamp.shadows);
	}

	// ---- rotate object ----

	[Fact]
	public void J48_RotateObject_FacesTheCameraPlusItsOffset() {
		var cam = Add<Camera>("Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(10f, 0f, 0f);
		var sign = Add<RotateObject>("Sign");
		sign.isTargetCamera = true;
		// The camera is at (10, 0, 0) and the sign at the origin, so facing the camera means yaw
		// 90, and the extra 30 gives 120. After the camera moves to (0, 0, -10), facing it means
		// yaw 180, so 210 is expected one frame later.
		sign.addLocalRotation = new Vector3(0f, 30f, 0f);
		Activate(cam, sign);
		Engine.RunFrames(3);
		Near(Quaternion.Euler(0f, 120f, 0f) * Vector3.forward, sign.transform.forward);
		cam.transform.position = new Vector3(0f, 0f, -10f);
		Engine.RunFrames(1);
		Near(Quaternion.Euler(0f, 210f, 0f) * Vector3.forward, sign.transform.forward);
		NoErrors();
	}

	// ---- spline ----

	[Fact]
	public void J51_Spline_PassesThroughItsControlPoints() {
		Vector3 a = Vector3.zero, b = new Vector3(3f, 0f, 0f), c = new Vector3(3f, 4f, 0f), d = new Vector3(3f, 4f, 12f);
		// Repeating the first and last points makes the curve start at a and end at d. The four
		// distinct points are expected at parameters 0, 1/3, 2/3 and 1, one third per segment.
		var spline = new SplineBuilder(a, a, b, c, d, d);
		Near(a, spline.Interp(0f));
		Near(b, spline.Interp(1f / 3f));
		Near(c, spline.Interp(2f / 3f));
		Near(d, spline.Interp(1f));
		// calculateTotalDistance must run before getTotalDistanc. The expected 19 is the sum of
		// the straight distances 3 + 4 + 12 between the points, checked to three decimal places.
		spline.calculateTotalDistance();
		Assert.Equal(19f, spline.getTotalDistanc(), 3);
	}

	// ---- the cryo chamber ----

	Transform level, holder, cam;
	RigidbodyFirstPersonController body;
	HeadBob bob;
	mainUIcontroll hud;
	playerHandInventory inventory;

	/// The level: the HUD with every field wired as in the scene, the player with its camera and hand inventory.
	void Player() {
		level = Child("Level");
		// The level stays inactive while a test adds and wires its chamber, and each test
		// activates it only after wiring is done.
		level.gameObject.SetActive(false);
		hud = Hud(level);
		body = Child<RigidbodyFirstPersonController>("Player", level);
		body.tag = "Player";
		body.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		body.gameObject.AddComponent<CapsuleCollider>();
		// The cutscenes take the camera away from this holder and later return it. The camera
		// carries HeadBob, and the hand inventory hangs under the camera.
		holder = body.cameraParent = Child("CameraParent", body.transform);
		bob = Child<HeadBob>("MainCamera", holder);
		bob.controller = body;
		cam = bob.transform;
		body.cam = bob.gameObject.AddComponent<Camera>();
		inventory = Child<playerHandInventory>("Inventory", cam);
		inventory.tag = "playerInventory";
	}

	/// <summary>
	/// The clip name matters, because the sleep test looks up the state as
	/// hatchAAnimation["HatchA"].
	/// </summary>
	static Animation Anim(string name, float length, Transform parent) {
		var a = Child<Animation>(name, parent);
		a.clip = new AnimationClip { name = name, length = length };
		return a;
	}

	/// <summary>
	/// Gives each sound a 10 s clip, longer than any window in which the tests check isPlaying.
	/// </summary>
	static AudioSource Sound(string name, Transform parent) {
		var s = Child<AudioSource>(name, parent);
		s.clip = new AudioClip { length = 10f };
		return s;
	}

	[Fact]
	public void J49_SleepCutscene_FreezesEasesTheHeadPlaysSleepClosesHatchesAndFadesToBlack() {
		Player();
		var chamber = Child<animationSleep>("Chamber", level);
		chamber.saveRoot = chamber.transform;
		chamber.sleepAnimation = Anim("Sleep", 2f, chamber.transform);
		chamber.hatchAAnimation = Anim("HatchA", 1f, chamber.transform);
		chamber.hatchBAnimation = Anim("HatchB", 1f, chamber.transform);
		chamber.airAudioSource = Sound("Air", chamber.transform);
		chamber.hydraulicAudioSource = Sound("Hydraulic", chamber.transform);
		chamber.humAudioSource = Sound("Hum", chamber.transform);
		chamber.playerParentCamera = holder;
		chamber.playerCamera = cam;
		chamber.playerInventory = inventory.transform;
		chamber.moveToStartAnimation = Child("Head", chamber.transform);
		chamber.startAnimationPoint = Child("Pillow", chamber.transform);
		chamber.startAnimationPoint.rotation = Quaternion.Euler(0f, 90f, 0f);
		end = Child<Receiver>("End", level);
		chamber.onBlackInEnd = end.transform;
		level.gameObject.SetActive(true);
		// The level runs 3.5 s before the cutscene. Only then is the pillow target placed 0.1
		// along z from the camera's current position, and the HUD filled so that its clearing
		// shows.
		Engine.RunSeconds(3.5f);
		chamber.startAnimationPoint.position = cam.position + new Vector3(0f, 0f, 0.1f);
		hud.inventoryMiddleText.text = "wrench";
		hud.selectLeftButton.SetActive(true);

		// Starting the sleep must at once hide the inventory, clear the HUD text and left button,
		// freeze the body and the head bob, and move the camera under the head transform.
		chamber.fcStartSleepAnimation();
		Assert.False(inventory.gameObject.activeSelf);
		Assert.Equal("", hud.inventoryMiddleText.text);
		Assert.False(hud.selectLeftButton.activeSelf);
		Assert.True(body.playerFreez);
		Assert.True(bob.headFreez);
		Assert.Equal(chamber.moveToStartAnimation, cam.parent);
		Engine.RunSeconds(1.5f);
		// Quaternion == tolerates float error through the dot product, whereas Assert.Equal would
		// compare the fields exactly.
		Assert.True(chamber.moveToStartAnimation.rotation == chamber.startAnimationPoint.rotation);
		Near(chamber.startAnimationPoint.position, chamber.moveToStartAnimation.position);
		Assert.Equal(holder, cam.parent);
		Assert.True(chamber.sleepAnimation.isPlaying);
		Assert.True(chamber.humAudioSource.isPlaying);
		Engine.RunSeconds(2f);
		Assert.True(chamber.hatchAAnimation.isPlaying && chamber.hatchBAnimation.isPlaying);
		// A speed of -1 plays the hatch clip backwards.
		Assert.Equal(-1f, chamber.hatchAAnimation["HatchA"].speed);
		Assert.True(chamber.airAudioSource.isPlaying);
		Engine.RunSeconds(3.5f);
		// At 7 s in all the fade to black must be fully opaque but the end not yet notified. It
		// arrives once by 9.5 s, with the player still frozen.
		Assert.True(hud.canvasFadeGameObject.activeSelf);
		Assert.True(hud.fadeImage.color.a >= 1f);
		Assert.Equal(0, end.count);
		Engine.RunSeconds(2.5f);
		Assert.Equal(1, end.count);
		Assert.True(body.playerFreez);
		NoErrors();
	}

	[Fact]
	public void J50_WakeUpCutscene_OpensTheHatchesShowsTheCutsceneAndReturnsThePlayer() {
		Player();
		var chamber = Child<animationWakeUp>("Chamber", level);
		chamber.saveRoot = chamber.transform;
		chamber.wakeUpAnimation = Anim("WakeUp", 2f, chamber.transform);
		chamber.wakeUpAnimationClip = chamber.wakeUpAnimation.clip;
		chamber.hatchAAnimation = Anim("HatchA", 5f, chamber.transform);
		chamber.hatchBAnimation = Anim("HatchB", 5f, chamber.transform);
		chamber.airAudioSource = Sound("Air", chamber.transform);
		chamber.hydraulicAudioSource = Sound("Hydraulic", chamber.transform);
		chamber.playerWakeAudioSource = Sound("Wake", chamber.transform);
		chamber.playerParentCamera = holder;
		chamber.playerCamera = cam;
		chamber.cutsceneParent = Child("CutsceneCamera", chamber.transform);
		chamber.cutsceneParent.position = new Vector3(0f, 2f, 3f);
		level.gameObject.SetActive(true);
		Engine.RunFrames(2);

		// Expected timeline: by 1 s hatch A and the air sound play, and the camera sits at the
		// cutscene parent with the player frozen. By 4 s hatch B, the wake clip, the hydraulics
		// and the wake sound play. By 6.5 s the camera is back at the holder's origin, the player
		// is free and opened is 1.
		chamber.SendMessage("startCutscene");
		Engine.RunSeconds(1f);
		Assert.True(chamber.hatchAAnimation.isPlaying && chamber.airAudioSource.isPlaying);
		Assert.False(chamber.hatchBAnimation.isPlaying);
		Assert.True(body.playerFreez && bob.headFreez);
		Assert.Equal(chamber.cutsceneParent, cam.parent);
		Near(chamber.cutsceneParent.position, cam.position);
		Engine.RunSeconds(3f);
		Assert.True(chamber.hatchBAnimation.isPlaying && chamber.wakeUpAnimation.isPlaying);
		Assert.True(chamber.hydraulicAudioSource.isPlaying && chamber.playerWakeAudioSource.isPlaying);
		Assert.Equal(chamber.cutsceneParent, cam.parent);
		Engine.RunSeconds(2.5f);
		Assert.Equal(holder, cam.parent);
		Near(Vector3.zero, cam.localPosition);
		Assert.False(body.playerFreez || bob.headFreez);
		Assert.Equal(1, chamber.opened);
		// Broadcast with DontRequireReceiver, so objects without save handlers raise no errors.
		// Zeroing opened between save and load shows that the 1 comes back from slot "1".
		level.BroadcastMessage("fcSaveGame", "1", SendMessageOptions.DontRequireReceiver);
		chamber.opened = 0;
		level.BroadcastMessage("fcLoadGame", "1", SendMessageOptions.DontRequireReceiver);
		Assert.Equal(1, chamber.opened);
		NoErrors();
	}

	[Fact]
	public void WakeUpChamber_WithoutASaveStaysShutOnLoad() {
		// Only the hatches are wired and there is no player. Loading slot "2", where nothing was
		// saved, must leave opened at 0 and neither hatch playing.
		var chamber = Add<animationWakeUp>("Chamber");
		chamber.saveRoot = chamber.transform;
		chamber.hatchAAnimation = Anim("HatchA", 5f, chamber.transform);
		chamber.hatchBAnimation = Anim("HatchB", 5f, chamber.transform);
		Activate(chamber);
		chamber.SendMessage("fcLoadGame", "2");
		Assert.Equal(0, chamber.opened);
		Assert.False(chamber.hatchAAnimation.isPlaying || chamber.hatchBAnimation.isPlaying);
	}
}
