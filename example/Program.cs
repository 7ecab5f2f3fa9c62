// Starts the game and reads commands, one a line, until quit or the end of the input.
System.Console.WriteLine(Game.Start());
System.Console.WriteLine(Game.Help);
string line;
while ((line = System.Console.ReadLine()) != null)
{
    System.Console.WriteLine(Game.Do(line));
    if (line.Trim() == "quit") return;
}
UnityEngine.Player.Quit();
