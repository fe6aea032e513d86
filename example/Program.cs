// Starts the scene and feeds it input lines from stdin, one call of a button, a collider or the
// SDK a line (see README.md); prints the actor's states and a status line after each input.
using System;

public static class Program
{
    public static void Main()
    {
        GameScene.Build();
        Console.WriteLine(GameScene.Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            if (!GameScene.Input(line))
            {
                Console.WriteLine("unknown: " + line.Trim());
            }
            Console.WriteLine(GameScene.Status());
            if (GameScene.confirmPanel.gameObject.activeSelf)
            {
                Console.WriteLine("tip: " + GameScene.confirmPanel.tipText.text);
            }
        }
    }
}
