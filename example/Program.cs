// The game's part: makes an object, launches a move, a scale and a colour tween on it and steps the
// Unity stand-in's frame loop until all three have called onComplete.
using System;
using ElleDor.EasyEasing;
using UnityEngine;

class Receiver : MonoBehaviour {
	public Color color;
	public int completed;

	void OnColor(Color value) {
		color = value;
	}

	void OnDone(string tween) {
		completed++;
		Console.WriteLine("onComplete: " + tween + " at " + Time.time.ToString("F2") + " s");
	}
}

static class Program {
	static void Main() {
		GameObject box = new GameObject("box");
		Receiver receiver = box.AddComponent<Receiver>();
		easyEasing.MoveTo(box, easyEasing.Params("position", new Vector3(4, 2, 0), "duration", 1f, "easeType", "easeOutQuad",
			"onComplete", "OnDone", "onCompleteParams", "move"));
		easyEasing.ScaleBy(box, easyEasing.Params("scale", new Vector3(1, 1, 1), "duration", 1f, "delay", 0.5f,
			"easeType", "easeInOutSine", "onComplete", "OnDone", "onCompleteParams", "scale"));
		easyEasing.ColorTo(box, easyEasing.Params("from", new Color(1, 0, 0, 1), "to", new Color(0, 0, 1, 0.5f), "duration", 1.5f,
			"onUpdate", "OnColor", "onComplete", "OnDone", "onCompleteParams", "color"));
		for(int frame = 1; receiver.completed < 3 && frame <= 600; frame++) {
			Engine.Step(1 / 60f);
			if(frame % 20 == 0 || receiver.completed == 3) {
				Console.WriteLine("frame " + frame + ": position " + box.transform.position + ", scale " + box.transform.localScale
					+ ", onUpdate colour " + receiver.color);
			}
		}
	}
}
