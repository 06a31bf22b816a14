using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// One pool of shells per shell prefab.
/// </summary>
public static class ShellPoolManager
{
    private static readonly Dictionary<string, ShellPoolFromPrefab> _pools = new Dictionary<string, ShellPoolFromPrefab>();

    /// <summary>A shell of that prefab, placed and active.</summary>
    public static async Task<Shell> GetShell(Shell prefab, Vector3 position, Quaternion rotation)
    {
        if (!_pools.TryGetValue(prefab.name, out var pool))
        {
            _pools[prefab.name] = pool = new ShellPoolFromPrefab(prefab.gameObject);
        }
        Shell shell;
        do
        {
            // A shell destroyed with its scene is dropped.
            shell = await pool.FromPool();
        } while (shell == null);
        shell.transform.position = position;
        shell.transform.rotation = rotation;
        shell.gameObject.SetActive(true);
        return shell;
    }

    /// <summary>The shell leaves the battle and waits in its prefab's pool.</summary>
    public static void ReturnShell(Shell shell)
    {
        shell.gameObject.SetActive(false);
        _pools[shell.shellName].Return(shell);
    }
}
