using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ElleDor.EasyEasing;
using UnityEngine;
using Xunit;

// Engine and easyEasing.tweens are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Both handlers take object, so one receiver can record colours, floats and vectors alike.
/// </summary>
public class Receiver : MonoBehaviour {
	public readonly List<object> updates = new List<object>();
	public readonly List<object> completes = new List<object>();

	void OnValue(object value) { updates.Add(value); }
	void OnDone(object value) { completes.Add(value); }
}

public class EasingTests {
	// Quarter-second frames keep the sums exact in floats.
	static void Frames(int count) {
		for(int i = 0; i < count; i++) {
			Engine.Step(0.25f);
		}
	}

	/// <summary>
	/// The position is set before AddComponent, so the tween reads it as its start.
	/// </summary>
	static Receiver NewReceiver(float x = 0) {
		GameObject go = new GameObject("test");
		go.transform.position = new Vector3(x, 0, 0);
		return go.AddComponent<Receiver>();
	}

	/// <summary>
	/// Comparing ToString output checks values rounded to two decimals, as the stub's formatting
	/// gives them.
	/// </summary>
	static string[] Texts(IEnumerable<object> values) => values.Select(v => v.ToString()).ToArray();

	[Fact]
	public void MoveTo_reaches_the_world_position_or_with_isLocal_the_local_one() {
		GameObject parent = new GameObject("parent");
		parent.transform.position = new Vector3(10, 0, 0);
		Receiver world = NewReceiver(), local = NewReceiver();
		// Both children were at x 0 with no parent, so their local position is 0 and their world
		// position becomes 10.
		world.transform.parent = local.transform.parent = parent.transform;
		easyEasing.MoveTo(world.gameObject, easyEasing.Params("position", new Vector3(4, 0, 0), "duration", 1f));
		easyEasing.MoveTo(local.gameObject, easyEasing.Params("position", new Vector3(4, 0, 0), "duration", 1f, "isLocal", true));
		// Seven frames (1.75 s) leave room past the one-second duration.
		Frames(7);
		Assert.Equal("(4.00, 0.00, 0.00)", world.transform.position.ToString());
		// The isLocal tween sets the local position to 4, which sits at world 10 + 4 = 14; the
		// other ends at world 4, that is local −6.
		Assert.Equal("(14.00, 0.00, 0.00)", local.transform.position.ToString());
	}

	[Fact]
	public void MoveBy_adds_the_offset_to_the_start() {
		Receiver r = NewReceiver(1);
		easyEasing.MoveBy(r.gameObject, easyEasing.Params("position", new Vector3(2, -1, 0), "duration", 1f));
		Frames(7);
		// Start (1, 0, 0) plus offset (2, −1, 0) gives (3, −1, 0).
		Assert.Equal("(3.00, -1.00, 0.00)", r.transform.position.ToString());
	}

	[Fact]
	public void ScaleTo_and_ScaleBy_bring_localScale_to_the_scale_or_add_it() {
		Receiver to = NewReceiver(), by = NewReceiver();
		easyEasing.ScaleTo(to.gameObject, easyEasing.Params("scale", new Vector3(3, 2, 1), "duration", 1f));
		easyEasing.ScaleBy(by.gameObject, easyEasing.Params("scale", new Vector3(3, 2, 1), "duration", 1f));
		Frames(7);
		Assert.Equal("(3.00, 2.00, 1.00)", to.transform.localScale.ToString());
		// localScale starts at (1, 1, 1), so ScaleBy ends at (1+3, 1+2, 1+1).
		Assert.Equal("(4.00, 3.00, 2.00)", by.transform.localScale.ToString());
	}

	[Fact]
	public void Value_tweens_send_each_value_to_onUpdate_up_to_the_end_value() {
		Receiver color = NewReceiver(), value = NewReceiver(), vector = NewReceiver();
		easyEasing.ColorTo(color.gameObject, easyEasing.Params("from", new Color(0, 0, 0, 1), "to", new Color(1, 2, 4, 0),
			"onUpdate", "OnValue"));
		easyEasing.ValueTo(value.gameObject, easyEasing.Params("from", 10f, "to", -2f, "onUpdate", "OnValue"));
		easyEasing.Vector2To(vector.gameObject, easyEasing.Params("from", new Vector2(0, 0), "to", new Vector2(2, -2),
			"index", 3f, "onUpdate", "OnValue"));
		Frames(7);
		// The first update is the start value, and each quarter second adds a quarter of the
		// change: alpha goes 1 → 0.75.
		Assert.Equal(new[] { "RGBA(0.00, 0.00, 0.00, 1.00)", "RGBA(0.25, 0.50, 1.00, 0.75)" }, Texts(color.updates.Take(2)));
		// The change is −12 and each quarter second adds −3: 10, 7, 4, 1.
		Assert.Equal(new object[] { 10f, 7f, 4f, 1f }, value.updates.Take(4));
		Assert.Equal(new[] { "(0.00, 0.00, 3.00)", "(0.50, -0.50, 3.00)" }, Texts(vector.updates.Take(2)));
		Assert.Equal(new Color(1, 2, 4, 0), color.updates.Last());
		Assert.Equal(-2f, value.updates.Last());
		Assert.Equal(new Vector3(2, -2, 3), vector.updates.Last());
	}

	[Fact]
	public void EaseType_picks_the_curve_by_name_and_an_unknown_name_is_linear() {
		Receiver quad = NewReceiver(), unknown = NewReceiver();
		easyEasing.ValueTo(quad.gameObject, easyEasing.Params("from", 0f, "to", 1f, "onUpdate", "OnValue", "easeType", "easeInQuad"));
		easyEasing.ValueTo(unknown.gameObject, easyEasing.Params("from", 0f, "to", 1f, "onUpdate", "OnValue", "easeType", "bounce"));
		Frames(6);
		// easeInQuad squares the fraction of time: 0², 0.25² = 0.0625, 0.5² = 0.25, 0.75² =
		// 0.5625; the unknown name "bounce" gives the linear steps.
		Assert.Equal(new object[] { 0f, 0.0625f, 0.25f, 0.5625f }, quad.updates);
		Assert.Equal(new object[] { 0f, 0.25f, 0.5f, 0.75f }, unknown.updates);
	}

	[Fact]
	public void Every_curve_runs_from_start_to_start_plus_change_through_its_known_midpoint() {
		foreach(var method in typeof(easyEasing).GetMethods().Where(m => m.Name.StartsWith("ease"))) {
			// The arguments are (start, change, duration, time), so time 0 gives 2 and time 1
			// gives 2 + 6 = 8, to four decimal places.
			Assert.Equal(2f, (float) method.Invoke(null, new object[] { 2f, 6f, 1f, 0f }), 4);
			Assert.Equal(8f, (float) method.Invoke(null, new object[] { 2f, 6f, 1f, 1f }), 4);
		}
		Assert.Equal(5f, easyEasing.easeNone(2, 6, 1, 0.5f));
		Assert.Equal(0.25f, easyEasing.easeInQuad(0, 1, 1, 0.5f));
		// 1 − (1 − 0.5)³ = 0.875.
		Assert.Equal(0.875f, easyEasing.easeOutCubic(0, 1, 1, 0.5f));
		Assert.Equal(0.5f, easyEasing.easeInOutQuart(0, 1, 1, 0.5f));
		// 1 − cos(π/4) ≈ 0.29289.
		Assert.Equal(0.29289f, easyEasing.easeInSine(0, 1, 1, 0.5f), 4);
		// At 0.5 the third bounce branch gives 7.5625 × (0.5 − 1.5/2.75)² + 0.75 = 0.765625.
		Assert.Equal(0.765625f, easyEasing.easeOutBounce(0, 1, 1, 0.5f), 4);
		Assert.Equal(0.5f, easyEasing.easeInOutBack(0, 1, 1, 0.5f), 4);
	}

	[Fact]
	public void Delay_passes_before_the_tween_starts_and_the_start_is_read_when_it_ends() {
		Receiver r = NewReceiver();
		easyEasing.MoveTo(r.gameObject, easyEasing.Params("position", new Vector3(4, 0, 0), "duration", 1f, "delay", 1f,
			"onUpdate", "OnValue"));
		Frames(2);
		// This move happens inside the one-second delay, after 0.5 s.
		r.transform.position = new Vector3(2, 0, 0);
		Frames(3);
		Assert.Empty(r.updates);
		Frames(2);
		// The tween starts from x 2, read after the delay rather than at launch, and covers 2 → 4
		// in one second, so 0.5 per frame.
		Assert.Equal(new[] { "(2.00, 0.00, 0.00)", "(2.50, 0.00, 0.00)" }, Texts(r.updates));
	}

	[Fact]
	public void OnComplete_goes_to_its_target_with_its_params_and_the_component_leaves_a_second_later() {
		Receiver own = NewReceiver(), other = NewReceiver();
		easyEasing.ValueTo(own.gameObject, easyEasing.Params("from", 0f, "to", 1f, "onUpdate", "OnValue",
			"onUpdateTarget", other.gameObject, "onComplete", "OnDone", "onCompleteTarget", other.gameObject, "onCompleteParams", "done"));
		Frames(7);
		// onComplete and onUpdate both went to the other object, and the onCompleteParams value
		// "done" was passed along with onComplete.
		Assert.Equal(new object[] { "done" }, other.completes);
		Assert.NotEmpty(other.updates);
		Assert.Empty(own.updates.Concat(own.completes));
		Frames(3);
		Assert.NotNull(own.gameObject.GetComponent<easyEasing>());
		Frames(1);
		// The easyEasing component is still there after ten frames and gone after eleven.
		Assert.Null(own.gameObject.GetComponent<easyEasing>());
	}

	/// <summary>
	/// Casts each recorded update to Vector3 and keeps its x.
	/// </summary>
	static float[] X(Receiver r) => r.updates.Select(v => ((Vector3) v).x).ToArray();

	[Fact]
	public void PingPong_goes_back_and_forth_between_start_and_end() {
		Receiver r = NewReceiver();
		easyEasing.MoveTo(r.gameObject, easyEasing.Params("position", new Vector3(4, 0, 0), "duration", 0.5f,
			"loopType", easyEasing.LoopType.pingPong, "onUpdate", "OnValue"));
		Frames(13);
		// With 2 per frame, each half-second pass sends its start and its end, so a turn repeats 4
		// and 0 before heading back.
		Assert.Equal(new float[] { 0, 2, 4, 4, 2, 0, 0, 2, 4 }, X(r));
	}

	[Fact]
	public void Repeat_starts_over_from_the_same_start_each_pass() {
		Receiver r = NewReceiver(1);
		easyEasing.MoveBy(r.gameObject, easyEasing.Params("position", new Vector3(2, 0, 0), "duration", 0.5f,
			"loopType", easyEasing.LoopType.repeat, "onUpdate", "OnValue"));
		Frames(13);
		// Each pass restarts at x 1 and does not build on the last end value of 3.
		Assert.Equal(new float[] { 1, 2, 3, 1, 2, 3, 1, 2, 3 }, X(r));
	}

	[Fact]
	public void Params_pairs_names_with_values_and_an_odd_count_gives_null() {
		Hashtable args = easyEasing.Params("duration", 2f, "delay", 1f);
		Assert.Equal(2f, args["duration"]);
		Assert.Equal(1f, args["delay"]);
		// An odd count of arguments leaves the last name without a value.
		Assert.Null(easyEasing.Params("duration", 2f, "delay"));
	}

	[Fact]
	public void Value_tweens_without_onUpdate_from_and_to_start_nothing() {
		GameObject go = new GameObject("test");
		int count = easyEasing.tweens.Count;
		easyEasing.ColorTo(go, easyEasing.Params("from", new Color(0, 0, 0, 1), "to", new Color(1, 1, 1, 1)));
		easyEasing.ValueTo(go, easyEasing.Params("onUpdate", "OnValue", "to", 1f));
		easyEasing.Vector2To(go, easyEasing.Params("onUpdate", "OnValue", "from", new Vector2(0, 0)));
		// A ColorTo without onUpdate, a ValueTo without from and a Vector2To without to each leave
		// the table and the object unchanged.
		Assert.Equal(count, easyEasing.tweens.Count);
		Assert.Null(go.GetComponent<easyEasing>());
	}

	[Fact]
	public void Launch_stores_the_table_first_with_a_new_id_unless_one_is_given_and_the_target() {
		GameObject go = new GameObject("test");
		Hashtable first = easyEasing.Params("position", new Vector3(1, 0, 0));
		Hashtable second = easyEasing.Params("position", new Vector3(1, 0, 0), "id", "mine");
		easyEasing.MoveTo(go, first);
		easyEasing.MoveTo(go, second);
		// The newest tween is at index 0, so tweens are stored at the front.
		Assert.Same(second, easyEasing.tweens[0]);
		Assert.Same(first, easyEasing.tweens[1]);
		Assert.Equal("mine", second["id"]);
		// The table given no id received a GUID string.
		Assert.True(System.Guid.TryParse((string) first["id"], out _));
		Assert.Same(go, first["target"]);
	}
}
