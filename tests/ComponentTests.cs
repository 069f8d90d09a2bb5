/*
 * Tests the game's single-purpose components one per test, each on fresh GameObjects in the engine
 * that GameTest resets. Each test drives them with Host.Frame, Host.Wait or Host.Click, then
 * checks fields, the Host.Screen listing or the captured Log. The listener, camera and resource
 * tests read GMBase.InstanceBase directly and build no boot scene. Equality checks on objects
 * often use the stub's == operator, which also counts a destroyed object as null.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The single-purpose components: buttons and parameters, listener and camera handlers, scroll,
/// progress bar, persistence, atlas sprites and resources.
/// </summary>
public class ComponentTests : GameTest
{
	/// <summary>
	/// Target for the button test. Take keeps the array it is handed and Ping counts calls, so the
	/// assertions can see what a click passed and how often. Both methods are private and are
	/// reached only through the method name string set on the button.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public object[] parameters;
		public int pings;

		void Take(object[] values)
		{
			parameters = values;
		}

		void Ping()
		{
			pings++;
		}
	}

	[Fact]
	public void ClickInvokesTheNamedMethodWithItsParameters()
	{
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
		GameObject go = new GameObject("Button");
		BetterButton button = go.AddComponent<BetterButton>();
		IntParameter number = go.AddComponent<IntParameter>();
		number.number = 7;
		FloatParameter real = go.AddComponent<FloatParameter>();
		real.number = 1.5f;
		StringParameter text = go.AddComponent<StringParameter>();
		text.text = "x";
		BoolParameter flag = go.AddComponent<BoolParameter>();
		flag.state = true;
		button.scriptWithMethod = receiver;
		button.methodToInvoke = "Take";
		// The array's order sets the slots, not the order the components were added: text goes to
		// index 0, and number, real and flag to 1, 2 and 3, which the getters below read back.
		button.methodParameters = new Object[] { text, number, real, flag };
		// One frame runs the button's start-up before the first click.
		Host.Frame();

		Assert.True(Host.Click("Button"));
		Assert.Equal("x", GMBase.GetString(receiver.parameters));
		Assert.Equal(7, GMBase.GetInt(receiver.parameters, 1));
		Assert.Equal(1.5f, GMBase.GetFloat(receiver.parameters, 2));
		Assert.True(GMBase.GetBool(receiver.parameters, 3));

		// A non-interactable button must refuse the click, which Host.Click reports as false.
		button.IsInteractable = false;
		Assert.False(Host.Click("Button"));
		button.IsInteractable = true;
		// UpdateInvoke is called after SetButtonMethod and before the click, and one click is
		// expected to give exactly one Ping.
		GameManager.Instance.SetButtonMethod(button, receiver, "Ping");
		button.UpdateInvoke();
		Host.Click("Button");
		Assert.Equal(1, receiver.pings);
	}

	[Fact]
	public void GettersGiveDefaultsForNullOrEmptyParameters()
	{
		// Each getter must treat a null array and an empty one alike and give its type's default
		// (0, 0, empty string, false), even for an index past the end such as 2.
		Assert.Equal(0, GMBase.GetInt(null) + GMBase.GetInt(new object[0]));
		Assert.Equal(0, GMBase.GetFloat(null) + GMBase.GetFloat(new object[0]));
		Assert.Equal(string.Empty, GMBase.GetString(null) + GMBase.GetString(new object[0]));
		Assert.False(GMBase.GetBool(null) || GMBase.GetBool(new object[0], 2));
	}

	[Fact]
	public void ButtonTakesItsImageAndItsImageSize()
	{
		BetterButton button = new GameObject("Button").AddComponent<BetterButton>();
		Text text = new GameObject("Label").AddComponent<Text>();
		text.transform.parent = button.transform;
		Image image = new GameObject("Icon").AddComponent<Image>();
		image.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 40);

		// The label is a child of the button, and UpdateRectSize is expected to give the button
		// the image's width of 100 and the label its height of 40.
		button.UpdateButtonImage(image);
		button.UpdateRectSize();
		Assert.Same(image, button.uiButton.image);
		Assert.Equal(100, button.GetComponent<RectTransform>().sizeDelta.x);
		Assert.Equal(40, text.GetComponent<RectTransform>().sizeDelta.y);

		// With no image, the label's width is expected to drop to 0.
		button.UpdateButtonImage(null);
		button.UpdateRectSize();
		Assert.Equal(0, text.GetComponent<RectTransform>().sizeDelta.x);
	}

	[Fact]
	public void FirstListenerRegistersAndOneIsAddedWhenNone()
	{
		GameObject first = new GameObject("First");
		// Two handlers start in the same frame, and only the first one's listener is expected to
		// be registered.
		AudioListener listener = first.AddComponent<AudioListener>();
		first.AddComponent<AudioListenerHandler>();
		GameObject second = new GameObject("Second");
		second.AddComponent<AudioListener>();
		second.AddComponent<AudioListenerHandler>();
		Host.Frame();
		Assert.Same(listener, GMBase.InstanceBase.listener);

		// Once the registered listener's object is destroyed, a handler on an object that has no
		// AudioListener is expected to add one and register it.
		Object.Destroy(first);
		GameObject bare = new GameObject("Bare");
		bare.AddComponent<AudioListenerHandler>();
		Host.Frame();
		Assert.NotNull(bare.GetComponent<AudioListener>());
		Assert.Same(bare.GetComponent<AudioListener>(), GMBase.InstanceBase.listener);
	}

	/// <summary>
	/// Builds a camera whose BGCameraHandler has the given colour, then runs one frame so the
	/// handler has acted before the caller checks it.
	/// </summary>
	static Camera MakeCamera(string name, Color colour)
	{
		GameObject go = new GameObject(name);
		Camera camera = go.AddComponent<Camera>();
		go.AddComponent<BGCameraHandler>().backgroundColour = colour;
		Host.Frame();
		return camera;
	}

	[Fact]
	public void OnlyBGCameraRegistersAndOthersClearToSkybox()
	{
		Color red = new Color(1, 0, 0);
		Camera other = MakeCamera("Other", red);
		Assert.Equal(CameraClearFlags.Skybox, other.clearFlags);
		Assert.Equal(red, other.backgroundColor);
		// Checked with ==, which in the stub is true for a destroyed object as well as for a null
		// reference.
		Assert.True(GMBase.InstanceBase.bgCamera == null);

		// Only the camera on BG_Camera registers. Other, made first, was switched to Skybox, but
		// Third, made after BG_Camera, is expected to keep SolidColor.
		Camera bg = MakeCamera("BG_Camera", red);
		Assert.Same(bg, GMBase.InstanceBase.bgCamera);
		Assert.Equal(CameraClearFlags.SolidColor, bg.clearFlags);
		Assert.Equal(CameraClearFlags.SolidColor, MakeCamera("Third", red).clearFlags);
	}

	[Fact]
	public void AutoScrollRunsDownWrapsAndResets()
	{
		GameObject go = new GameObject("Scroll");
		AutoScroll scroll = go.AddComponent<AutoScroll>();
		ScrollRect rect = go.AddComponent<ScrollRect>();
		scroll.scrollView = rect;
		scroll.speedModifier = 0.5f;
		// With canScroll still false, half a second must leave the view at the top, 1.
		Host.Wait(0.5f);
		Assert.Equal(1, rect.verticalNormalizedPosition);

		scroll.canScroll = true;
		// At speedModifier 0.5, one second is expected to move it from 1 to about 0.5.
		Host.Wait(1.0f);
		Assert.InRange(rect.verticalNormalizedPosition, 0.48f, 0.52f);
		// The extra 1.2 s passes 0 after 1.0 s. The expected 0.85 to 0.95 means it wraps to 1 and
		// falls for the last 0.2 s: 1 - 0.1 = 0.9.
		Host.Wait(1.2f);
		Assert.InRange(rect.verticalNormalizedPosition, 0.85f, 0.95f);

		// Reset must put the view back at the top and clear canScroll, so further waiting leaves
		// it at 1.
		scroll.Reset();
		Host.Wait(0.5f);
		Assert.Equal(1, rect.verticalNormalizedPosition);
		Assert.False(scroll.canScroll);
	}

	[Fact]
	public void BarStepsTowardItsAmountInTheChosenDirection()
	{
		GameObject go = new GameObject("Bar");
		// The object is inactive while the interpolator is wired, so it sees bar and amount when
		// activated. The bar is expected to hold 0.5 at once, with no frame run.
		go.SetActive(false);
		UIProgressBar bar = go.AddComponent<UIProgressBar>();
		BarValueInterpolator interpolator = go.AddComponent<BarValueInterpolator>();
		interpolator.bar = bar;
		interpolator.amount = 0.5f;
		go.SetActive(true);
		Assert.Equal(0.5f, bar.Value);

		// With increase false, raising the target to 0.55 moves nothing, and BarAnimating reports
		// false.
		interpolator.amount = 0.55f;
		Host.Frame();
		Assert.Equal(0.5f, bar.Value);
		Assert.False(interpolator.BarAnimating());

		interpolator.increase = true;
		Assert.True(interpolator.BarAnimating());
		// One frame with increase set is expected to step from 0.5 to 0.505, checked to 4
		// decimals.
		Host.Frame();
		Assert.Equal(0.505f, bar.Value, 4);
		// A second of frames must bring the bar up to 0.55, within 0.005, and stop it there.
		Host.Wait(1.0f);
		Assert.InRange(bar.Value, 0.55f, 0.555f);
		Assert.False(interpolator.BarAnimating());

		interpolator.increase = false;
		// With increase false, lowering the target must step the bar down on the next frame.
		interpolator.amount = 0.4f;
		Host.Frame();
		Assert.True(bar.Value < 0.55f);

		// Instant sets the value at once and leaves nothing to animate.
		interpolator.Instant(0.9f);
		Assert.Equal(0.9f, bar.Value);
		Assert.False(interpolator.BarAnimating());
	}

	[Fact]
	public void PersistentObjectIsKeptAcrossSceneLoads()
	{
		new GameObject("Keeper").AddComponent<MakePersistent>();
		Host.AddScene("Next", () => new GameObject("Next"));
		Application.LoadLevelAdditive("Next");
		// LoadLevelAdditive only queues the scene, so this frame builds it. Keeper must then still
		// be listed as persistent.
		Host.Frame();
		Assert.Contains("Keeper (0, 0, 0) persistent", Host.Screen());
	}

	[Fact]
	public void SetSpriteReadsTheFrameFromATexturePackerAtlas()
	{
		GameObject go = new GameObject("Hero");
		ManualSprite sprite = go.AddComponent<ManualSprite>();
		TexturePackerToSprite packer = go.AddComponent<TexturePackerToSprite>();
		packer.fileName = "atlas";
		packer.spriteName = "hero";
		// The atlas entry for hero is expected to give the frame at x 2, y 54, 100 by 50 pixels.
		// It is set on the ManualSprite as a rect, as a lower-left corner and as a size.
		packer.SetSprite();

		Assert.Equal(new Rect(2, 54, 100, 50), sprite.pixelCoords);
		Assert.Equal(new Vector2(2, 54), sprite.lowerLeftPixel);
		Assert.Equal(new Vector2(100, 50), sprite.pixelDimensions);

		// A name absent from the atlas logs a warning and leaves the previous frame in place.
		packer.spriteName = "ghost";
		packer.SetSprite();
		Assert.Contains("Warning: Unable to find information for sprite 'ghost'", Log);
		Assert.Equal(new Rect(2, 54, 100, 50), sprite.pixelCoords);
	}

	[Fact]
	public void ResourcesAreLoadedOnceUntilCleared()
	{
		// Loading the same folder and name twice must give the same object, and a missing resource
		// gives null.
		Object atlas = ObjectManager.LoadResource("Files/", "atlas");
		Assert.Equal("atlas", atlas.name);
		Assert.Same(atlas, ObjectManager.LoadResource("Files/", "atlas"));
		Assert.Null(ObjectManager.LoadResource("Prefabs/", "GameManager"));

		// Destroying the manager's object is expected to drop the cache, so the next load makes a
		// new object.
		Object.Destroy(GMBase.InstanceBase.gameObject);
		Assert.NotSame(atlas, ObjectManager.LoadResource("Files/", "atlas"));

		GameObject go = new GameObject("Thing");
		// Set_Active must deactivate the object and accept null without throwing.
		ObjectManager.Set_Active(go, false);
		Assert.False(go.activeSelf);
		ObjectManager.Set_Active(null, true);
	}
}
