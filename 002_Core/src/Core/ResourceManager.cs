using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using Object = UnityEngine.Object;

namespace Core
{
    /// <summary>
    /// Loads assets through the engine's Resources and keeps them by asset name (the file name
    /// without folder and extension), so GetAsset finds what a load or a preload brought in. A
    /// path is given with its extension and loaded without it. Loads complete at once: a load's
    /// callback runs before the call returns. Files of the player live under
    /// Application.persistentDataPath; updated resources under UpdatePath, which wins over data/.
    /// </summary>
    public class ResourceManager
    {
        /// <summary>
        /// How long a loaded asset stays cached.
        /// </summary>
        public enum CacheType
        {
            /// <summary>Not cached: the caller gets the asset and nothing keeps it.</summary>
            None,
            /// <summary>Until UnloadFile of its path.</summary>
            Single,
            /// <summary>Until UnloadFile of its path or the next LoadScene.</summary>
            Scene,
            /// <summary>For the whole run; only Reinit drops it.</summary>
            Persistent,
            /// <summary>An asset already cached keeps its type; a new one is cached as Single.</summary>
            NoChanged,
        }

        class CacheItem
        {
            public Object asset;
            public string path;
            public CacheType type;
        }

        static ResourceManager instance;

        public static ResourceManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ResourceManager();
                }
                return instance;
            }
        }

        readonly Dictionary<string, CacheItem> cache = new Dictionary<string, CacheItem>();

        /// <summary>
        /// Assets come from Resources; there are no asset bundles.
        /// </summary>
        public bool IsUseAssetBundle
        {
            get { return false; }
        }

        public string UpdatePath
        {
            get { return Path.Combine(Application.persistentDataPath, "Update"); }
        }

        /// <summary>
        /// A reload (the launcher starting the game again) drops what the last run cached.
        /// </summary>
        public void Init(bool isReload)
        {
            if (isReload)
            {
                Reinit();
            }
        }

        /// <summary>
        /// Drops every cached asset, so later loads read the resources again.
        /// </summary>
        public void Reinit()
        {
            cache.Clear();
        }

        public int GetBundleCount()
        {
            return 0;
        }

        #region assets
        public T LoadSync<T>(string path, CacheType cacheType = CacheType.NoChanged) where T : Object
        {
            string name = Path.GetFileNameWithoutExtension(path);
            CacheItem item;
            if (cache.TryGetValue(name, out item) && item.asset is T)
            {
                if (cacheType != CacheType.NoChanged && cacheType != CacheType.None)
                {
                    item.type = cacheType;
                }
                return (T)item.asset;
            }

            T asset = Resources.Load<T>(WithoutExtension(path));
            if (asset == null)
            {
                Debug.LogErrorFormat("Resource not found => path:{0}, type:{1}", path, typeof(T).Name);
                return null;
            }
            Cache(name, asset, path, cacheType);
            return asset;
        }

        public void Load<T>(string path, Action<T> callback, CacheType cacheType = CacheType.NoChanged) where T : Object
        {
            callback?.Invoke(LoadSync<T>(path, cacheType));
        }

        /// <summary>
        /// Every asset of the file, e.g. the sprites of an atlas; type narrows them (null for all).
        /// </summary>
        public void LoadAssets(string path, Type type, Action<Object[]> callback)
        {
            callback?.Invoke(Resources.LoadAll(WithoutExtension(path), type ?? typeof(Object)));
        }

        /// <summary>
        /// Loads the file's assets ahead of use; with cacheAssets they are kept (as Single) for
        /// GetAsset by name. The callback gets the path.
        /// </summary>
        public void PreloadFile(string path, Action<string> callback, bool cacheAssets)
        {
            Object[] assets = Resources.LoadAll(WithoutExtension(path), typeof(Object));
            if (cacheAssets)
            {
                for (int i = 0; i < assets.Length; i++)
                {
                    Cache(assets[i].name, assets[i], path, CacheType.Single);
                }
            }
            callback?.Invoke(path);
        }

        public T InstantiateSync<T>(string path, Transform parent = null, bool worldPositionStays = false) where T : Object
        {
            T asset = LoadSync<T>(path);
            if (asset == null)
            {
                return null;
            }
            if (parent != null)
            {
                return Object.Instantiate(asset, parent, worldPositionStays);
            }
            return Object.Instantiate(asset);
        }

        public GameObject InstantiateSync(string path, Transform parent = null, bool worldPositionStays = false)
        {
            return InstantiateSync<GameObject>(path, parent, worldPositionStays);
        }

        /// <summary>
        /// The cached asset of this name; otherwise it is loaded by that name.
        /// </summary>
        public T GetAsset<T>(string name) where T : Object
        {
            T asset = TryGetAsset<T>(name);
            return asset != null ? asset : LoadSync<T>(name);
        }

        /// <summary>
        /// The cached asset of this name, or null.
        /// </summary>
        public T TryGetAsset<T>(string name) where T : Object
        {
            CacheItem item;
            if (cache.TryGetValue(name, out item))
            {
                return item.asset as T;
            }
            return null;
        }

        /// <summary>
        /// Drops the assets cached from this path, unless Persistent.
        /// </summary>
        public void UnloadFile(string path)
        {
            List<string> names = new List<string>();
            foreach (KeyValuePair<string, CacheItem> kvp in cache)
            {
                if (kvp.Value.path == path && kvp.Value.type != CacheType.Persistent)
                {
                    names.Add(kvp.Key);
                }
            }
            for (int i = 0; i < names.Count; i++)
            {
                cache.Remove(names[i]);
            }
        }

        /// <summary>
        /// Readies the scene at path: the assets cached for the scene being left are dropped. The
        /// callback then switches scenes.
        /// </summary>
        public void LoadScene(string path, Action callback)
        {
            List<string> names = new List<string>();
            foreach (KeyValuePair<string, CacheItem> kvp in cache)
            {
                if (kvp.Value.type == CacheType.Scene)
                {
                    names.Add(kvp.Key);
                }
            }
            for (int i = 0; i < names.Count; i++)
            {
                cache.Remove(names[i]);
            }
            callback?.Invoke();
        }

        void Cache(string name, Object asset, string path, CacheType cacheType)
        {
            if (cacheType == CacheType.None)
            {
                return;
            }
            CacheItem item;
            if (cacheType == CacheType.NoChanged)
            {
                cacheType = cache.TryGetValue(name, out item) ? item.type : CacheType.Single;
            }
            item = new CacheItem();
            item.asset = asset;
            item.path = path;
            item.type = cacheType;
            cache[name] = item;
        }

        static string WithoutExtension(string path)
        {
            string ext = Path.GetExtension(path);
            return ext.Length > 0 ? path.Substring(0, path.Length - ext.Length) : path;
        }
        #endregion

        #region files
        /// <summary>
        /// The file of a resource: its copy in UpdatePath if there is one, else the one in data/.
        /// </summary>
        public string GetFullUrl(string path)
        {
            string updated = Path.Combine(UpdatePath, path);
            return File.Exists(updated) ? updated : Path.Combine(Application.dataPath, path);
        }

        /// <summary>
        /// Whether the resource file exists in data/, or with checkUpdatePath also in UpdatePath.
        /// </summary>
        public bool ResourceExists(string path, bool checkUpdatePath)
        {
            return (checkUpdatePath && File.Exists(Path.Combine(UpdatePath, path)))
                || File.Exists(Path.Combine(Application.dataPath, path));
        }

        public string ResourceMd5(string path)
        {
            return FileMd5(GetFullUrl(path));
        }

        /// <summary>
        /// Lower-case hex MD5 of the file.
        /// </summary>
        public string FileMd5(string file)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(File.ReadAllBytes(file));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Stores a downloaded resource in UpdatePath.
        /// </summary>
        public void ResourceSave(string path, byte[] data)
        {
            WriteBytes(Path.Combine(UpdatePath, path), data);
        }

        public void ClearUpdatePath()
        {
            DeleteDirectory(UpdatePath);
        }

        public void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        public bool FileExists(string fileName)
        {
            return File.Exists(PersistentFile(fileName));
        }

        /// <summary>
        /// The text of a player file, or null if there is none.
        /// </summary>
        public string FileReadTry(string fileName)
        {
            string file = PersistentFile(fileName);
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        public void FileWrite(string fileName, string content)
        {
            WriteBytes(PersistentFile(fileName), Encoding.UTF8.GetBytes(content));
        }

        /// <summary>
        /// An image file of the player as a texture.
        /// </summary>
        public Texture2D LoadTexture(string fileName)
        {
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(PersistentFile(fileName)));
            return texture;
        }

        /// <summary>
        /// Downloads an image; with save it is also kept as the player file fileName. The callback
        /// gets the texture, or null when the download fails.
        /// </summary>
        public void DownloadTexture(string url, Action<Texture2D> callback, string fileName, bool save)
        {
            UnityWebRequest request = UnityWebRequest.Get(url);
            request.SendWebRequest().completed += operation =>
            {
                Texture2D texture = null;
                if (request.isNetworkError || request.isHttpError)
                {
                    Debug.LogWarningFormat("Download texture fail => url:{0}, error:{1}", url, request.error);
                }
                else
                {
                    byte[] data = request.downloadHandler.data;
                    texture = new Texture2D(2, 2);
                    texture.LoadImage(data);
                    if (save)
                    {
                        WriteBytes(PersistentFile(fileName), data);
                    }
                }
                request.Dispose();
                callback?.Invoke(texture);
            };
        }

        static string PersistentFile(string fileName)
        {
            return Path.Combine(Application.persistentDataPath, fileName);
        }

        static void WriteBytes(string file, byte[] data)
        {
            string dir = Path.GetDirectoryName(file);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllBytes(file, data);
        }
        #endregion
    }
}
