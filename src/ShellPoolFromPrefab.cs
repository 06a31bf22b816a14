/*
 * Pool of shells cloned from one prefab: FromPool reuses a returned shell when the queue holds one
 * and otherwise instantiates a new one, and Return puts a shell back for reuse.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using UnityEngine;

using Common.RootForObjectGroups;

public class ShellPoolFromPrefab
{
    private Shell shellPrefab;

    private readonly Queue<Shell> shells;
    private readonly GameObject _shellGo;

    public ShellPoolFromPrefab(GameObject shellGO)
    {
        _shellGo = shellGO;
        // Initial capacity only; the queue grows as needed.
        shells = new Queue<Shell>(10);
    }

    public async Task<Shell> FromPool()
    {
        if (shells.Count <= 0)
        {
            return await AddShell(_shellGo);
        }
        else
        {
            return shells.Dequeue();
        }
    }

    public void Return(Shell shell)
    {
        if (shell == null)
        {
            return;
        }

        shells.Enqueue(shell);
    }

    private async Task<Shell> AddShell(GameObject shellGO)
    {
        // Contains no await, so the returned task completes synchronously.
        var shell = UnityEngine.Object.Instantiate(shellGO).GetComponent<Shell>();

        // Names the clone after the prefab instead of Unity's "(Clone)" name.
        shell.shellName = _shellGo.name;

        shell.transform.SetParent(RootForObjectGroups
            .GetRootForObjectInObjectGroup(ObjectGroupType.Shell));

        return shell;
    }
}
