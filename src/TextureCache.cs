/*
 * Keeps textures in per-group tables keyed by URL, so callers can reuse a Texture2D and release a
 * whole group at once. A static table maps each group id to its own Hashtable, and GetTextureTable
 * creates that table on first touch; every member goes through it. Replacing, removing or clearing
 * an entry destroys the cached texture, so a texture handed to Add is destroyed by later Add,
 * Remove or Clear calls on the same entry. The overloads without a group id use GroupIdDefault.
 */
using UnityEngine;
using System.Collections;

public class TextureCache
{
    public const int GroupIdDefault = 0;

    static Hashtable textureTableTable = new Hashtable();

    /// <summary>
    /// Creates the group's table lazily, so even Get or Remove on an unused group leaves an empty
    /// table registered for it.
    /// </summary>
    static Hashtable GetTextureTable(int group_id)
    {
        var textureTable = (Hashtable)textureTableTable[group_id];
        if (textureTable == null) {
            textureTableTable[group_id] = textureTable = new Hashtable();
        }
        return textureTable;
    }

    public static void Add(int group_id, string url, Texture2D image)
    {
        if (url == null) {
            return;
        }
        var textureTable = GetTextureTable(group_id);
        var cachedImage = (Texture2D)textureTable[url];
        // The old texture is destroyed only when a different non-null texture takes its place, so
        // re-adding the same texture keeps it alive.
        if (image != null && image != cachedImage) {
            Texture2D.Destroy(cachedImage);
        }
        textureTable[url] = image;
    }
    public static void Add(string url, Texture2D image)
    {
        TextureCache.Add(TextureCache.GroupIdDefault, url, image);
    }

    public static Texture2D Get(int group_id, string url)
    {
        if (url == null) {
            return null;
        }
        var textureTable = GetTextureTable(group_id);
        return (Texture2D)textureTable[url];
    }
    public static Texture2D Get(string url)
    {
        return TextureCache.Get(TextureCache.GroupIdDefault, url);
    }
    
    public static void Remove(int group_id, string url)
    {
        if (url == null) {
            return;
        }
        var textureTable = GetTextureTable(group_id);
        var cachedImage = (Texture2D)textureTable[url];
        if (cachedImage != null) {
            Texture2D.Destroy(cachedImage);
        }
        textureTable.Remove(url);
    }
    public static void Remove(string url)
    {
        TextureCache.Remove(TextureCache.GroupIdDefault, url);
    }

    public static void Clear(int group_id)
    {
        var textureTable = GetTextureTable(group_id);
        IDictionaryEnumerator e = textureTable.GetEnumerator();
        while (e.MoveNext()) {
            Texture2D.Destroy((Texture2D)e.Value);
        }
        textureTable.Clear();
    }
    public static void Clear()
    {
        foreach (int group_id in textureTableTable.Keys) {
            TextureCache.Clear(group_id);
        }
    }

    public static Hashtable GetTable()
    {
        // Only the outer group table is copied; the per-group Hashtables inside are the same
        // objects the cache keeps using.
        return new Hashtable(textureTableTable);
    }
}
