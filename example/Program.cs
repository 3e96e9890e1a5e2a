// Plays the Unity player's part: loads the scene, then reads the player's touches from standard input, a line each.
Scene.Load();
for (string line; (line = System.Console.ReadLine()) != null;) {
	Scene.Play(line);
}
