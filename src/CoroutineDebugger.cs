using System.Diagnostics;
using System.Linq;
using UnityEngine;

public static class CoroutineDebugger
{
    public static void SearchConflict(GameObject _gameObject)
    {
        #if UNITY_EDITOR

        var currentStackTrace = new StackTrace();
        var children = _gameObject.GetComponentsInChildren<MonoBehaviour>();

        for (var i = 0; i < currentStackTrace.FrameCount; i++)
        {
            var currentStackFrame = currentStackTrace.GetFrame(i);
            if (!IsSecondToLastCall(currentStackFrame)) continue;

            var methodName = currentStackFrame.GetMethod().Name;

            for (var j = 0; j < children.Length; j++)
            {
                var child = children[j];
                var member = child.GetType().GetMethod(methodName);
                var isMethodAvailable = member != null;

                if (!isMethodAvailable) continue;

                UnityEngine.Debug.LogError(children[j].gameObject + " " + member.DeclaringType + " " + member.Name);
                return;
            }
        }

        #endif
    }

    private static bool IsSecondToLastCall(StackFrame _currentStackFrame)
    {
        const string constantString = "Package.CustomLibrary.Utilities";
        return new[] {"UI", "Gen", "3D", "2D"}.Any(t => _currentStackFrame.GetMethod().DeclaringType.ToString().Equals(constantString + t));
    }
}
