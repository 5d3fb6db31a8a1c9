using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

// The host's part: builds the scene, runs the frames, clicks objects by name and prints what the
// scene shows. Commands, one a line: tap NAME, wait SECONDS, show [PREFIX], quit.
Scene.Build();
Wait(0.2);
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	string command = line.Trim().Split(' ')[0], rest = line.Trim().Substring(command.Length).Trim();
	if (command == "tap")
	{
		if (Host.Click(rest)) Host.Frame(0.02f);
		else Console.WriteLine("no object named " + rest);
	}
	else if (command == "wait" && double.TryParse(rest, out double seconds)) Wait(seconds);
	else if (command == "show") foreach (var shown in Host.objects.Where(o => o.name.StartsWith(rest))) Console.WriteLine(Describe(shown));
	else if (command != "") Console.WriteLine("unknown command: " + line.Trim());
}
PlayerPrefs.Save();

// Runs frames in real time for that long.
static void Wait(double seconds)
{
	var clock = Stopwatch.StartNew();
	double last = 0;
	while (last < seconds)
	{
		Thread.Sleep(20);
		double now = clock.Elapsed.TotalSeconds;
		Host.Frame((float)(now - last));
		last = now;
	}
}

static string Describe(GameObject shown)
{
	var text = new StringBuilder(shown.name);
	if (!shown.activeSelf) text.Append(" | inactive");
	foreach (var component in shown.GetComponents(typeof(Component)))
	{
		if (component is TextMesh mesh) text.Append(" | \"" + mesh.text + "\" " + mesh.color);
		if (component is Renderer renderer) text.Append(" | renderer " + (renderer.enabled ? "on" : "off"));
		if (component is SpriteRenderer sprite && sprite.sprite != null) text.Append(" " + sprite.sprite.name);
		if (component is Collider collider) text.Append(" | collider " + (collider.enabled ? "on" : "off"));
		if (component is AudioSource sound) text.Append(sound.isPlaying ? " | playing" : " | silent");
		if (component is Transform place && !place.position.Equals(new Vector3())) text.Append(" | at " + place.position);
	}
	return text.ToString();
}
