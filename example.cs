#:project src/Tweaks.csproj
#:property TargetFramework=net10.0-windows
#:property EnableWindowsTargeting=true
#:property DisableTransitiveFrameworkReferences=true

// Usage: dotnet run example.cs -- PATH
// A tweak that is on while the file PATH exists; apply creates it, revert deletes it.
using CyreMex.Models;

var path = args[0];
var tweak = new Tweak("marker", "Files", $"Marker file {path}", "Creates or deletes a file.",
    () => File.Exists(path), () => File.WriteAllText(path, ""), () => File.Delete(path));
tweak.PropertyChanged += (_, e) => Console.WriteLine($"  changed: {e.PropertyName}");

void Show(string step)
{
    tweak.Refresh();
    Console.WriteLine($"{step}: {tweak.Title} is {tweak.StatusText}");
}

Show("start");
tweak.Apply();
Show("applied");
tweak.Revert();
Show("reverted");
