/*
 * Reacts to a finished DownloadManager download by finding the downloaded file on disk and opening
 * it with the package installer. OnReceive looks the download up by its id, reads its local URI,
 * turns a content URI into a file path through the content resolver, and starts an install view
 * only when that path names an existing file.
 */
using System;
using Android.App;
using Android.Content;
using System.IO;
using Java.IO;
using Android.Net;

namespace Park.Droid
{
    public class DownloadCompleteReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == "android.intent.action.DOWNLOAD_COMPLETE")
            {
                long id = intent.GetLongExtra("extra_download_id", 0);
                DownloadManager.Query query = new DownloadManager.Query();
                query.SetFilterById(id);
                DownloadManager downloadManager = (DownloadManager)context.GetSystemService("download");
                Android.Database.ICursor myDownload = downloadManager.InvokeQuery(query);
                string fileName = string.Empty;
                // When the query returns no row, fileName stays empty, the File.Exists check fails
                // and no install starts.
                if (myDownload.MoveToFirst())
                {
                    int fileNameIdx = myDownload.GetColumnIndex("local_uri");
                    fileName = myDownload.GetString(fileNameIdx) ?? string.Empty;
                }
                myDownload.Close();
                // content://开头的uri
                if (fileName.StartsWith("content"))
                {
                    // Only URIs starting with "content" are resolved again; their _data column
                    // holds the path, and a null there also makes the existence check fail.
                    myDownload = context.ContentResolver.Query(Android.Net.Uri.Parse(fileName), null, null, null, null);
                    if (myDownload.MoveToNext())
                    {
                        int fileNameIdx = myDownload.GetColumnIndex("_data");
                        fileName = myDownload.GetString(fileNameIdx);
                    }
                    myDownload.Close();
                }
                if (System.IO.File.Exists(fileName))
                {
                    Intent install = new Intent(Intent.ActionView);
                    install.SetDataAndType(Android.Net.Uri.FromFile(new Java.IO.File(fileName)), "application/vnd.android.package-archive");
                    context.StartActivity(install);
                }
            }
        }

    }
}
