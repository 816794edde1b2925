using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a new run of the game: no scene, no save, fresh Context, seeded Random.
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        foreach (var f in typeof(Context).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            if (!f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        Context.InitStack();
        BaseBox.StackBox.Clear();
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Assert.Empty(Host.Exceptions);
        Host.Reset();
    }

    protected static bool Logged(string text) => Host.Logs.Exists(l => l != null && l.Contains(text));
}
