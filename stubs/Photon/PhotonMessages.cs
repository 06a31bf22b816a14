// Part of the Photon stand-in (Photon PUN 1.x, not served by any registry): finds the methods that
// Photon calls by name on scripts (an RPC's [PunRPC] method, OnPhotonInstantiate), private or not,
// the most derived declaration first, and calls them.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;

internal static class PhotonMessages
{
    private const BindingFlags InstanceMembers =
        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// The most derived method of that name whose parameters fit, walking from the script's type
    /// down to UnityEngine.MonoBehaviour.
    /// </summary>
    internal static MethodInfo FindMethod(Type type, string name, Func<ParameterInfo[], bool> fits)
    {
        for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour) && t != typeof(object); t = t.BaseType)
        {
            MethodInfo found = t.GetMethods(InstanceMembers).FirstOrDefault(m => m.Name == name && fits(m.GetParameters()));
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Calls OnPhotonInstantiate(PhotonMessageInfo) on each script of the root GameObject that has
    /// one. A method that returns a Task is started and not waited for; its failure is logged.
    /// </summary>
    internal static void SendOnPhotonInstantiate(GameObject root, PhotonMessageInfo info)
    {
        foreach (UnityEngine.MonoBehaviour behaviour in root.GetComponents<UnityEngine.MonoBehaviour>())
        {
            if (behaviour == null)
            {
                continue;
            }
            MethodInfo method = FindMethod(behaviour.GetType(), "OnPhotonInstantiate",
                ps => ps.Length == 1 && ps[0].ParameterType == typeof(PhotonMessageInfo));
            if (method == null)
            {
                continue;
            }
            object result = Call(method, behaviour, new object[] { info });
            if (result is Task task)
            {
                task.ContinueWith(t => Debug.LogError(t.Exception.InnerException),
                    TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
            }
        }
    }

    /// <summary>
    /// Runs the RPC on every script of the view's GameObject that has a [PunRPC] method of that name
    /// taking these arguments (optionally followed by a PhotonMessageInfo).
    /// </summary>
    internal static void ExecuteRpc(PhotonView view, string methodName, object[] parameters, PhotonMessageInfo info)
    {
        bool found = false;
        foreach (UnityEngine.MonoBehaviour behaviour in view.gameObject.GetComponents<UnityEngine.MonoBehaviour>())
        {
            if (behaviour == null)
            {
                continue;
            }
            MethodInfo method = FindMethod(behaviour.GetType(), methodName,
                ps => Fits(ps, parameters, false) || Fits(ps, parameters, true));
            if (method == null || !Attribute.IsDefined(method, typeof(PunRPC), true))
            {
                continue;
            }
            found = true;
            object[] arguments = parameters;
            if (method.GetParameters().Length == parameters.Length + 1)
            {
                arguments = parameters.Concat(new object[] { info }).ToArray();
            }
            Call(method, behaviour, arguments);
        }
        if (!found)
        {
            Debug.LogError($"PhotonView with ID {view.viewID} has no method \"{methodName}\" marked with [PunRPC] that takes "
                           + $"({string.Join(", ", parameters.Select(p => p == null ? "null" : p.GetType().Name))}).");
        }
    }

    private static bool Fits(ParameterInfo[] ps, object[] arguments, bool withInfo)
    {
        if (ps.Length != arguments.Length + (withInfo ? 1 : 0))
        {
            return false;
        }
        if (withInfo && ps[ps.Length - 1].ParameterType != typeof(PhotonMessageInfo))
        {
            return false;
        }
        for (int i = 0; i < arguments.Length; i++)
        {
            Type type = ps[i].ParameterType;
            bool fits = arguments[i] == null
                ? !type.IsValueType || Nullable.GetUnderlyingType(type) != null
                : type.IsInstanceOfType(arguments[i]);
            if (!fits)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>Calls the method; an exception it throws is logged, as Unity logs a failing message.</summary>
    private static object Call(MethodInfo method, object target, object[] arguments)
    {
        try
        {
            return method.Invoke(target, arguments);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException);
            return null;
        }
    }
}
