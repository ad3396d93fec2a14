using System;
using System.IO;
using UnityEngine;

// The example host: the player program. Save data goes to the folder named by PUZZLE_DATA_DIR,
// else to one in the user's local application data, so progress stays between runs.
string dataPath = Environment.GetEnvironmentVariable("PUZZLE_DATA_DIR");
if (string.IsNullOrEmpty(dataPath))
    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "layer-puzzle");
string cachePath = Path.Combine(Path.GetTempPath(), "layer-puzzle-cache");
Directory.CreateDirectory(dataPath);
Directory.CreateDirectory(cachePath);

Player.Report += message => Console.WriteLine("* " + message);
Console.WriteLine("save data in " + dataPath);
Host.Start(dataPath, cachePath);
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    if (!Host.Command(line)) break;
}
