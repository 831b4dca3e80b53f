//图鉴详情窗口下载控制
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps two fixed pools of image loaders, one for icons and one for large images, each paired with
/// its own append-only queue. A read index consumes each queue in order. Every download that
/// finishes starts another worker coroutine for the same queue, so at most as many downloads run at
/// once as there are loaders in the pool.
/// </summary>
public class CollectionDownloadHandle : MonoBehaviour
{
    //--图片Loader结构体------------------------------------------------------
    public class ImageLoaderClass
    {
        /// <summary>
        /// Set while a worker coroutine owns this loader. FindUnUseIconLoader and
        /// FindUnUseLargeLoader skip any loader with this flag set.
        /// </summary>
        public bool m_pDownloading;                 //是否正在下载
        public UnitImageLoader m_pImageLoader;      //加载工具

        public ImageLoaderClass(Transform d_Parent, UnitImageLoader.Size d_type)
        {
            m_pDownloading = false;
            // Each wrapper creates its own GameObject carrying a UnitImageLoader and parents it
            // under the handler's transform.
            m_pImageLoader = new GameObject().AddComponent<UnitImageLoader>();
            m_pImageLoader.gameObject.name = "ImageLoder";
            m_pImageLoader.transform.parent = d_Parent;
            m_pImageLoader.iconType = d_type;
        }
    }
    //--下载队列结构体----------------------------------------------------
    public struct DownloadQueneStruct
    {
        public string m_pUnitID;
        /// <summary>
        /// A caller-chosen id that is handed back as the first argument of m_pOverFunction, so the
        /// caller can match the texture to its requester.
        /// </summary>
        public int m_pCreateID;
        public Action<int, Texture2D> m_pOverFunction;

        public DownloadQueneStruct(string d_UnitID,int d_CreateID,Action<int, Texture2D> d_OverFunction)
        {
            m_pUnitID = d_UnitID;
            m_pCreateID = d_CreateID;
            m_pOverFunction = d_OverFunction;
        }
    }
    public enum STATE_ENUM
    {
        Wait = 0,           //等待
        Downloading = 1,    //下载中
    }
    public static CollectionDownloadHandle G_pTestInstence;                         //静态实例

    private ImageLoaderClass[] m_pImageIconLoaders;                //Icon图片加载器
    private ImageLoaderClass[] m_pImageLargeLoaders;               //大图片加载器

    public Action<int, Texture2D[]> m_pCollectionDownloadComplete;  //图片下载完毕后调用

    //--下载队列------------------
    private int m_pNowIndex;            //当前下载编号
    private int m_pNowLargeIndex;       //当前大图下载编号
    /// <summary>
    /// Set before Awake, for example in the Inspector. It sizes both loader pools; zero leaves both
    /// pools empty, so no download ever starts. ReleaseMemory also uses it as its threshold.
    /// </summary>
    public int m_pAllDownloadCount;     //最大下载数
    private int m_pDownloadCount;       //已经下载数量
    /// <summary>
    /// Entries are never removed. Everything before m_pNowIndex has already been taken by a worker.
    /// </summary>
    public List<DownloadQueneStruct> m_pDownloadList = new List<DownloadQueneStruct>();         //下载队列
    public List<DownloadQueneStruct> m_pDownloadLargeList = new List<DownloadQueneStruct>();    //大图下载队列
    private bool m_pIconCanDownload = true;             //Icon是否可以下载
    //--------------------------------------------------------------------

    //Awake
    void Awake()
    {
        m_pIconCanDownload = true;
        G_pTestInstence = this;
        // The pools are built only here, so changing m_pAllDownloadCount after Awake does not
        // resize them.
        m_pImageIconLoaders = new ImageLoaderClass[m_pAllDownloadCount];
        m_pImageLargeLoaders = new ImageLoaderClass[m_pAllDownloadCount];
        for (int i = 0; i < m_pAllDownloadCount; ++i)
        {
            m_pImageIconLoaders[i] = new ImageLoaderClass(this.transform, UnitImageLoader.Size.Icon);
            m_pImageLargeLoaders[i] = new ImageLoaderClass(this.transform, UnitImageLoader.Size.Large);
        }
    }
    /// <summary>
    /// 添加图片下载
    /// </summary>
    /// <param name="d_UnitID">图片ID</param>
    /// <param name="d_CreateID">被确认是哪个对象的数据</param>
    /// <param name="d_DownloadOverFunction">完成事件</param>
    public void AddIconDownload(string d_UnitID, int d_CreateID, Action<int, Texture2D> d_DownloadOverFunction)
    {
        m_pDownloadList.Add(new DownloadQueneStruct(d_UnitID, d_CreateID, d_DownloadOverFunction));
        // If every icon loader is busy, this worker exits at once and the entry waits until a
        // running worker finishes and chains the next one.
        StartCoroutine(DownloadingImg());
    }
    //下载图片
    private IEnumerator DownloadingImg()
    {
        //查找可用图片加载器
        ImageLoaderClass d_ImageLoader = FindUnUseIconLoader();
        if (d_ImageLoader == null || m_pNowIndex >= m_pDownloadList.Count)
            yield break;
        //获取下载索引
        DownloadQueneStruct d_Data = m_pDownloadList[m_pNowIndex];
        // The index advances before the first yield, so a worker started meanwhile takes the next
        // entry rather than the same one.
        m_pNowIndex++;
        d_ImageLoader.m_pDownloading = true;
        yield return StartCoroutine(d_ImageLoader.m_pImageLoader.downloadImage(d_Data.m_pUnitID));
        d_Data.m_pOverFunction.Invoke(d_Data.m_pCreateID,d_ImageLoader.m_pImageLoader.texture);
        if (m_pCollectionDownloadComplete != null)
            m_pCollectionDownloadComplete.Invoke(int.Parse(d_Data.m_pUnitID),d_ImageLoader.m_pImageLoader.GetAllTextures());
        d_ImageLoader.m_pDownloading = false;
        d_ImageLoader.m_pImageLoader.Unload(false);
        d_ImageLoader.m_pImageLoader.texture = null;
        //释放下载残留资源
        ReleaseMemory();
        // The count rises after ReleaseMemory has checked it. With m_pAllDownloadCount 3, the
        // count reaches 4 after the fourth download, and the fifth download's check sees 4 > 3,
        // resets the count and unloads.
        m_pDownloadCount++;
        // While paused, finished workers stop chaining; a worker already mid-download still
        // delivers its result.
        if(m_pIconCanDownload)
            StartCoroutine(DownloadingImg());
    }
    /// <summary>
    /// 暂停Icon的下载
    /// </summary>
    public void IconDownloadPause()
    {
        m_pIconCanDownload = false;
    }
    /// <summary>
    /// 重启Icon下载
    /// </summary>
    public void IConDownloadPlay()
    {
        m_pIconCanDownload = true;
        // Starts at most one worker per pending entry and stops when no loader is free. Each
        // started worker marks its loader busy before its first yield, so with 5 pending entries
        // and 2 free loaders exactly 2 workers start.
        for(int i = (m_pDownloadList.Count - m_pNowIndex) ; i > 0 && FindUnUseIconLoader()!=null ; --i)
            StartCoroutine(DownloadingImg());
    }
    /// <summary>
    /// 添加图片下载
    /// </summary>
    /// <param name="d_UnitID">图片ID</param>
    /// <param name="d_CreateID">被确认是哪个对象的数据</param>
    /// <param name="d_DownloadOverFunction">完成事件</param>
    public void AddLargeDownload(string d_UnitID, int d_CreateID, Action<int, Texture2D> d_DownloadOverFunction)
    {
        m_pDownloadLargeList.Add(new DownloadQueneStruct(d_UnitID, d_CreateID, d_DownloadOverFunction));
        StartCoroutine(DownloadingLargeImg());
    }
    /// <summary>
    /// Mirrors DownloadingImg for the large queue. It has no pause flag, raises no
    /// collection-complete event and does not call ReleaseMemory.
    /// </summary>
    private IEnumerator DownloadingLargeImg()
    {
        //查找可用图片加载器
        ImageLoaderClass d_ImageLoader = FindUnUseLargeLoader();
        if (d_ImageLoader == null || m_pNowLargeIndex >= m_pDownloadLargeList.Count)
            yield break;
        //获取下载索引
        DownloadQueneStruct d_Data = m_pDownloadLargeList[m_pNowLargeIndex];
        m_pNowLargeIndex++;
        d_ImageLoader.m_pDownloading = true;
        yield return StartCoroutine(d_ImageLoader.m_pImageLoader.downloadImage(d_Data.m_pUnitID));
        d_Data.m_pOverFunction.Invoke(d_Data.m_pCreateID, d_ImageLoader.m_pImageLoader.texture);
        d_ImageLoader.m_pDownloading = false;
        d_ImageLoader.m_pImageLoader.Unload(false);
        d_ImageLoader.m_pImageLoader.texture = null;
        // Large downloads share m_pDownloadCount with icons, so they count toward the threshold
        // that the icon path checks.
        m_pDownloadCount++;
        StartCoroutine(DownloadingLargeImg());
    }
    //--内存管理-------------------------------------------------------------------
    /// <summary>
    /// 释放内存,如果d_IfCheckBuffer为真，则判断是否需要重置
    /// </summary>
    public void ReleaseMemory(bool d_IfCheckBuffer = true)
    {
        // Passing false forces the unload and the counter reset, whatever the count is.
        if (!d_IfCheckBuffer)
        {
            m_pDownloadCount = 0;
            Resources.UnloadUnusedAssets();
            return;
        }
        if (m_pDownloadCount > m_pAllDownloadCount)
        {
            m_pDownloadCount = 0;
            Resources.UnloadUnusedAssets();
        }
    }
    //--实例化UnUse图片Icon加载器-------------------------------------------------
    public ImageLoaderClass FindUnUseIconLoader()
    {
        // Returns the first free loader in array order, or null when all are busy or the pool is
        // empty.
        for (int i = 0; i < m_pImageIconLoaders.Length; ++i)
        {
            if (m_pImageIconLoaders[i].m_pDownloading)
                continue;
            return m_pImageIconLoaders[i];
        }
        return null;
    }
    //--实例化UnUse图片大图加载器-------------------------------------------------
    public ImageLoaderClass FindUnUseLargeLoader()
    {
        for (int i = 0; i < m_pImageLargeLoaders.Length; ++i)
        {
            if (m_pImageLargeLoaders[i].m_pDownloading)
                continue;
            return m_pImageLargeLoaders[i];
        }
        return null;
    }
    //释放该对象
    public void OnDestroy()
    {
        // Stopping the workers means queued entries that have not started never get their
        // callbacks.
        StopAllCoroutines();
        G_pTestInstence = null;
        CollectionHandle.pTestShowCacheCount = 0;
        Resources.UnloadUnusedAssets();
    }
}
