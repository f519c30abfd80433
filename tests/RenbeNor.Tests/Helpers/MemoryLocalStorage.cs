/*
 * Keeps local storage as a string dictionary that tests inspect through Items. Strings are stored
 * as given and other values as Newtonsoft JSON. GetItemAsync reverses this and returns default for
 * a missing key. The Changing and Changed events ignore subscribers and are never raised.
 */
using Blazored.LocalStorage;
using Newtonsoft.Json;

namespace RenbeNor.Tests.Helpers;

/// <summary>
/// The browser's local storage, kept in memory for tests (only the members the app calls).
/// </summary>
public class MemoryLocalStorage : ILocalStorageService
{
    public Dictionary<string, string> Items { get; } = new();

    public event EventHandler<ChangingEventArgs> Changing { add { } remove { } }
    public event EventHandler<ChangedEventArgs> Changed { add { } remove { } }

    public ValueTask ClearAsync(CancellationToken cancellationToken = default) { Items.Clear(); return ValueTask.CompletedTask; }
    public ValueTask<bool> ContainKeyAsync(string key, CancellationToken cancellationToken = default) => ValueTask.FromResult(Items.ContainsKey(key));
    /// <summary>
    /// A string type gets the stored text unchanged. Any other type is deserialized, so a raw
    /// string read as another type is parsed as JSON.
    /// </summary>
    public ValueTask<T?> GetItemAsync<T>(string key, CancellationToken cancellationToken = default) =>
        ValueTask.FromResult(Items.TryGetValue(key, out var value) ? (typeof(T) == typeof(string) ? (T)(object)value : JsonConvert.DeserializeObject<T>(value)) : default);
    public ValueTask<string?> GetItemAsStringAsync(string key, CancellationToken cancellationToken = default) => ValueTask.FromResult(Items.GetValueOrDefault(key));
    /// <summary>
    /// The index follows the dictionary's enumeration order, and an index past the end gives null.
    /// </summary>
    public ValueTask<string?> KeyAsync(int index, CancellationToken cancellationToken = default) => ValueTask.FromResult<string?>(Items.Keys.ElementAtOrDefault(index));
    /// <summary>
    /// A copy of the keys is returned, so later changes to Items do not alter it.
    /// </summary>
    public ValueTask<IEnumerable<string>> KeysAsync(CancellationToken cancellationToken = default) => ValueTask.FromResult<IEnumerable<string>>(Items.Keys.ToList());
    public ValueTask<int> LengthAsync(CancellationToken cancellationToken = default) => ValueTask.FromResult(Items.Count);
    public ValueTask RemoveItemAsync(string key, CancellationToken cancellationToken = default) { Items.Remove(key); return ValueTask.CompletedTask; }
    public ValueTask RemoveItemsAsync(IEnumerable<string> keys, CancellationToken cancellationToken = default) { foreach (var key in keys) Items.Remove(key); return ValueTask.CompletedTask; }
    public ValueTask SetItemAsync<T>(string key, T data, CancellationToken cancellationToken = default) { Items[key] = data is string s ? s : JsonConvert.SerializeObject(data); return ValueTask.CompletedTask; }
    public ValueTask SetItemAsStringAsync(string key, string data, CancellationToken cancellationToken = default) { Items[key] = data; return ValueTask.CompletedTask; }
}
