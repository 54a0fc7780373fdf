// Table download from a file host on 127.0.0.1, the cache, the error path, duplicates and the resource delivers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class ResourceDownloadTests
{
    /// <summary>
    /// The path the tables are expected on: the "/chess/" root that Serve puts in the host list,
    /// then "json/" and the table's file name. Count compares paths exactly, so a query string or a
    /// different case would not be counted.
    /// </summary>
    const string TablePath = "/chess/json/stringtable.json";

    // Served files by path (a missing path answers 404) and the paths asked for.
    readonly Dictionary<string, string> files = new Dictionary<string, string>();
    /// <summary>
    /// Both collections are used by the test thread and by the Answer thread, so every read and
    /// write takes a lock on the collection itself.
    /// </summary>
    readonly List<string> requests = new List<string>();

    // The log lines of the latest Run.
    List<string> log;

    [Fact]
    public void TableIsDownloadedCachedThenLoadedFromCacheUntilItsVersionChanges()
    {
        TestScene.Start();
        // Serve runs after TestScene.Start and points ResourceLoader at the new port. The finally
        // block always stops the listener and resets the host address, even when an assertion
        // fails.
        HttpListener listener = Serve();
        try
        {
            SetServed("stringtable", 1, "Served v1");
            // The update list names stringtable at version 1. The run ends only once the served
            // row has reached the table through GetTableString.
            Run(() => DataTableManager.GetTableString(4018) == "Served v1");
            // The download writes the table and the update list into persistentDataPath. The
            // second run reads both from there.
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "stringtable.json")));
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "update_info.xml")));
            Assert.Equal(1, Count(TablePath));

            // Same version: read from the cache, no table asked for.
            DataTableManager.Instance.LoadIntoTable(EnumDataTables.StringTable, "{\"Datas\":[]}");
            // The table was emptied just before, so done can only become true by reading
            // stringtable.json from the cache. The update list is fetched again (count 2), while
            // the table count stays at 1.
            ResourceStation station = Run(() => DataTableManager.GetTableString(4018) == "Served v1");
            Assert.True(station.IsUpdateInfoReady);
            Assert.Equal(2, Count("/chess/update_info.xml"));
            Assert.Equal(1, Count(TablePath));

            // A newer version is downloaded again, and asked for once more after that download failed.
            SetServed("stringtable", 2, null);
            // A null text leaves the json unserved, so version 2, being newer than the cached 1,
            // is asked for, answered 404, and the table ends in Error.
            Run(() => DataTableManager.Instance.FileStates[EnumDataTables.StringTable] == ReadDataState.Error);
            SetServed("stringtable", 2, "Served v2");
            Run(() => DataTableManager.GetTableString(4018) == "Served v2");
            // Count 3 traces one request in the first run, none in the cached run, and two at
            // version 2 (the failed one and the successful one).
            Assert.Equal(3, Count(TablePath));
        }
        finally
        {
            Stop(listener);
        }
    }

    [Fact]
    public void MissingTableTakesErrorPathAndDuplicatesAreRefused()
    {
        TestScene.Start();
        // The row count is read before any download, so the failed download can be shown to leave
        // the table as it was.
        int rows = DataTableManager.GetAchievementAmount();
        HttpListener listener = Serve();
        try
        {
            SetServed("achievementtable", 1, null);
            Run(() => DataTableManager.Instance.FileStates[EnumDataTables.AchievementTable] == ReadDataState.Error);
            // One request and no retry within the run. No file is written to the cache on a 404.
            Assert.Equal(1, Count("/chess/json/achievementtable.json"));
            Assert.Equal(rows, DataTableManager.GetAchievementAmount());
            Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "achievementtable.json")));
        }
        finally
        {
            Stop(listener);
        }

        // A table already queued is refused under any case or extension; common files are not checked.
        ResourceStation station = new ResourceStation();
        OnLoadFinish ignore = (www, error, info) => { };
        Assert.True(station.AddDownload(ignore, ResourceFileKind.JSONData, "StringTable"));
        Assert.False(station.AddDownload(ignore, ResourceFileKind.JSONData, "stringtable.json"));
        Assert.True(station.AddDownload(ignore, ResourceFileKind.XMLData, "stringtable"));
        Assert.True(station.AddDownload(ignore, ResourceFileKind.Common, "ui/a.png"));
        Assert.True(station.AddDownload(ignore, ResourceFileKind.Common, "ui/a.png"));

        // Unlike the station, DownloadingRecorder refuses a second process for the same common
        // file name, so ItemNum counts 2 distinct files.
        DownloadingRecorder recorder = new DownloadingRecorder();
        Assert.True(recorder.AddItem(Process("ui/a.png")));
        Assert.False(recorder.AddItem(Process("ui/a.png")));
        Assert.True(recorder.AddItem(Process("ui/b.png")));
        Assert.Equal(2, recorder.ItemNum);
    }

    [Fact]
    public void AFailedListStopsTheUpdateAndAListWithoutGameFileServerStillRuns()
    {
        TestScene.Start();
        HttpListener listener = Serve();
        try
        {
            SetServed("stringtable", 1, "Served v1");
            files.Remove("/chess/update_info.xml");
            // With the update list answering 404, the run ends on the logged failure line, and no
            // update_info.xml is written.
            Run(() => log.Exists(line => line.StartsWith("Download failed: ")));
            Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "update_info.xml")));

            files.Remove("/chess/filehostlist.xml");
            ResourceStation station = Run(() => log.Exists(line => line.StartsWith("Download failed: ")));
            // With the host list gone as well, it never loads. The update list count stays at 1
            // from the first run, so the second run never asked for update_info.xml.
            Assert.False(station.IsFTPListLoaded);
            Assert.Equal(1, Count("/chess/update_info.xml"));

            // With no game file server the tables are asked of no host and take the error path.
            files["/chess/filehostlist.xml"] = "<?xml version=\"1.0\"?><FileServerGroup><ServerList /></FileServerGroup>";
            // SetServed puts back the update list removed above. A list with an empty ServerList
            // still counts as loaded, and a TablePath count of 0 shows no table request reached
            // the listener.
            SetServed("stringtable", 1, "Served v1");
            station = Run(() => DataTableManager.Instance.FileStates[EnumDataTables.StringTable] == ReadDataState.Error);
            Assert.True(station.IsFTPListLoaded);
            Assert.Equal(0, Count(TablePath));
        }
        finally
        {
            Stop(listener);
        }
    }

    [Fact]
    public void EachDeliverPutsTheResourceIntoItsCache()
    {
        TestScene.Start();
        TextAsset text = new TextAsset("a");
        GameObject withCamera = new GameObject("cam");
        Camera camera = withCamera.AddComponent<Camera>();

        Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();
        // This deliver keeps only a TextAsset. The GameObject is ignored, and a second TextAsset
        // under the same name leaves the first in place.
        ResourceDeliver deliver = new ResourceDeliver<TextAsset>(texts);
        deliver.ResourceName = "text";
        deliver.DeliverRecource(withCamera);
        Assert.Empty(texts);
        deliver.DeliverRecource(text);
        deliver.DeliverRecource(new TextAsset("b"));
        Assert.Same(text, texts["text"]);

        Dictionary<string, Camera> cameras = new Dictionary<string, Camera>();
        // This deliver takes a GameObject and stores its Camera component. A GameObject without a
        // Camera stores nothing.
        deliver = new ComponentResourceDeliver<Camera>(cameras);
        deliver.ResourceName = "camera";
        deliver.DeliverRecource(new GameObject("plain"));
        Assert.Empty(cameras);
        deliver.DeliverRecource(withCamera);
        Assert.Same(camera, cameras["camera"]);

        Hashtable any = new Hashtable();
        // The Hashtable deliver takes any object, yet the later camera under the same name does
        // not replace the text.
        deliver = new ResourceDeliverWithBase(any);
        deliver.ResourceName = "any";
        deliver.DeliverRecource(text);
        deliver.DeliverRecource(camera);
        Assert.Same(text, any["any"]);
    }

    /// <summary>
    /// Builds a Common download process named by its file; the recorder checks are keyed on this
    /// name.
    /// </summary>
    static DownloadingProcess Process(string fileName)
    {
        DownloadInfo info = new DownloadInfo();
        info.Type = ResourceFileKind.Common;
        info.FileName = fileName;
        return new DownloadingProcess(info);
    }

    /// <summary>
    /// Serves one table on the update list (a null text leaves it 404) at the given version.
    /// </summary>
    void SetServed(string table, int version, string text)
    {
        // Answer reads files on another thread. Rewriting the list and the json inside one lock
        // means a request never sees the new version paired with the old text.
        lock (files)
        {
            files["/chess/update_info.xml"] = "<?xml version=\"1.0\"?><UpdateFileInfoList><Datas><UpdateFileInfo><FileName>" + table
                + "</FileName><VersionNum>" + version + "</VersionNum></UpdateFileInfo></Datas></UpdateFileInfoList>";
            // Removed first, so a null text leaves the path unserved and it answers 404.
            files.Remove("/chess/json/" + table + ".json");
            if (text != null)
            {
                // Row ID 4018 is the one the tests read back with GetTableString(4018).
                files["/chess/json/" + table + ".json"] = "{\"Datas\":[{\"ID\":4018,\"Text\":\"" + text + "\"}]}";
            }
        }
    }

    /// <summary>
    /// Starts a download of the update info on a new station and runs frames until done holds.
    /// </summary>
    ResourceStation Run(Func<bool> done)
    {
        // A new station per run means nothing queued carries over. Only the cache files and the
        // served files persist between runs.
        ResourceStation station = new ResourceStation();
        // The log is captured before the download starts, so done lambdas that search log see the
        // failure line of this run.
        log = TestScene.CaptureLog();
        station.DownloadUpdateInfo();
        // Up to 1000 frames, each one updating the station, stepping the engine by 1/60 s and
        // sleeping 5 ms. That gives at least about 5 s for the Answer thread.
        for (int i = 0; i < 1000 && !done(); i++)
        {
            station.Update();
            EngineLoop.Step(1f / 60);
            Thread.Sleep(5);
        }
        // On timeout the captured log becomes the failure message.
        Assert.True(done(), string.Join("\n", log));
        return station;
    }

    int Count(string path)
    {
        lock (requests)
        {
            return requests.FindAll(p => p == path).Count;
        }
    }

    HttpListener Serve()
    {
        // Port 0 lets the system pick a free port. The probe is stopped so that HttpListener can
        // bind that same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        ResourceLoader.FileHostAddress = "127.0.0.1:" + port;
        // One GameFile host whose RootPath is this listener's "/chess/" root, which is why every
        // table path starts with "/chess/".
        files["/chess/filehostlist.xml"] = "<?xml version=\"1.0\"?><FileServerGroup><ServerList><FileHostInfo><RootPath>http://127.0.0.1:" + port
            + "/chess/</RootPath><Name>local</Name><Order>1</Order><Kind>GameFile</Kind></FileHostInfo></ServerList></FileServerGroup>";
        // A background thread does not keep the process alive if a listener is left running.
        Thread thread = new Thread(() => Answer(listener));
        thread.IsBackground = true;
        thread.Start();
        return listener;
    }

    void Answer(HttpListener listener)
    {
        try
        {
            while (true)
            {
                // GetContext blocks until a request arrives. Stop makes it throw, which ends the
                // loop through the catch.
                HttpListenerContext context = listener.GetContext();
                string path = context.Request.Url.AbsolutePath;
                string body;
                lock (requests)
                {
                    // The request is recorded before the lookup, so requests answered 404 are
                    // counted too.
                    requests.Add(path);
                }
                lock (files)
                {
                    files.TryGetValue(path, out body);
                }
                if (body == null)
                {
                    context.Response.StatusCode = 404;
                }
                else
                {
                    // UTF8Encoding(false) writes no byte order mark, so each body begins with its
                    // first XML or JSON character.
                    byte[] bytes = new UTF8Encoding(false).GetBytes(body);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                context.Response.Close();
            }
        }
        catch (Exception)
        {
            // The listener was stopped.
        }
    }

    static void Stop(HttpListener listener)
    {
        listener.Stop();
        listener.Close();
        // Puts the loader back on a fixed address so later tests do not reach the stopped port.
        ResourceLoader.FileHostAddress = "203.0.113.10";
    }
}
