/*
 * Keeps supplication records and a per-install device GUID in a local SQLite file, and posts
 * install and device logs to a remote API. CreateTable seeds the Doaa table from DoaaList whenever
 * fewer than 99 rows read back, then sends an install log entry. Every query opens its own
 * connection through getSQLConnection and disposes it, and only some queries take the shared
 * static lock. SetFav toggles the favourite flag that getFavData and SearchFavDoaa filter on.
 * GetDeviceID creates and stores a GUID on first use and returns the stored one after that. The
 * audio and reference lists are built in memory and are never stored.
 */
using Doaa.Constants;
using Doaa.Contracts.Services.General;
using Doaa.Models;
using Doaa.Repository;
using Doaa.Services.General;
using Plugin.DeviceInfo;
using SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Doaa.Base
{
    public class DoaaBLL : BaseBll
    {
        /// <summary>
        /// Shared by every InsertLogData call on this instance.
        /// </summary>
        private GenericRepository _genericRepository = new GenericRepository();

        /// <summary>
        /// Static, so it is shared by all instances. Only GetDoaaDetails, the read half of SetFav
        /// and the two search methods take it; the other methods open connections without locking.
        /// </summary>
        private static object collisionLock = new object();

        /// <summary>
        /// Opens a new connection on each call. On failure it shows the error text as a short
        /// message and returns null, so callers must cope with null; getData, getFavData and
        /// GetDataDevice do this through their catch blocks.
        /// </summary>
        public SQLite.SQLiteConnection getSQLConnection()
        {
            try
            {
                return new SQLiteConnection(App.FilePath);
            }
            catch (Exception error)
            {
                DependencyService.Get<IMessage>().ShortTime(error.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns an empty string when the data already exists, and otherwise the string form of
        /// CreateTable's result. The table must exist before InsertData runs, because InsertData
        /// writes through a second connection of its own.
        /// </summary>
        public async Task<string> CreateTable()
        {
            string s = "";

            // On first run getData hits the missing table, swallows the error and returns an empty
            // list. The count of 0 is below 99, so seeding goes ahead. A table holding, say, 50
            // rows also passes this check, and the full list is inserted again.
            if (!ChkDataExist())
            {
                using (SQLiteConnection con = getSQLConnection())
                {
                    var success = con.CreateTable<Models.Doaa>();
                    InsertData();
                    await InsertLogData("Install version 2.0");
                    s = success.ToString();
                }
            }

            return s;
        }

        /// <summary>
        /// Because this is async void, callers cannot await it or see its errors. It does nothing
        /// when offline and swallows any exception. The model string joins platform, manufacturer,
        /// model, OS version and idiom with underscores.
        /// </summary>
        public async void InsLog()
        {
            if (IsConnected())
            {
                AccountBll acc = new AccountBll();
                try
                {
                    string model = CrossDeviceInfo.Current.Platform.ToString() + "_" + CrossDeviceInfo.Current.Manufacturer + "_" + CrossDeviceInfo.Current.Model + "_" + CrossDeviceInfo.Current.Version + "_" + Device.Idiom.ToString();
                    await acc.InsertParentLogDataAsync(model);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Returns null when offline. Otherwise it posts the device's DeviceData with the action
        /// text in the query string and returns the repository's result.
        /// </summary>
        public async Task<DeviceData> InsertLogData(string action)
        {
            if (IsConnected())
            {
                DeviceData deviceData = DependencyService.Get<IDeviceData>().GetDeviceData();

                string uri = @"http://doaa.api.example/api/Doaa/InsertLog?action=" + action;

                return await _genericRepository.PostAsync(uri, deviceData);
            }
            return null;
        }

        /// <summary>
        /// Creates a new ConnectionService on every check.
        /// </summary>
        private bool IsConnected()
        {
            var service = new ConnectionService();
            if (service.IsConnected)
                return true;
            return false;
        }

        /// <summary>
        /// Any count of 99 or more counts as seeded; 98 returns false. Because getData swallows
        /// errors, a read failure also returns false here.
        /// </summary>
        public bool ChkDataExist()
        {
            if (getData().Count < 99)
                return false;
            return true;
        }

        /// <summary>
        /// Returns the number of rows that InsertAll reports as inserted.
        /// </summary>
        public int InsertData()
        {
            var success = 0;

            using (SQLiteConnection con = getSQLConnection())
            {
                DoaaList doaaList = new DoaaList();
                success = con.InsertAll(doaaList.GetDoaaList());
            }
            return success;
        }

        /// <summary>
        /// Any exception, including a missing table or a null connection, results in an empty list.
        /// </summary>
        public List<Models.Doaa> getData()
        {
            List<Models.Doaa> entries = new List<Models.Doaa>();
            try
            {
                using (SQLiteConnection con = getSQLConnection())
                {
                    entries = (from doaa in con.Table<Models.Doaa>() select doaa).ToList();
                }
            }
            catch (Exception) { }

            return entries;
        }

        /// <summary>
        /// Swallows errors and returns an empty list.
        /// </summary>
        public List<Models.Doaa> getFavData()
        {
            List<Models.Doaa> entries = new List<Models.Doaa>();
            try
            {
                using (var connection = getSQLConnection())
                    entries = connection.Table<Models.Doaa>().Where(dd => dd.Isfav.Equals(true)).ToList();
            }
            catch (Exception) { }

            return entries;
        }

        /// <summary>
        /// FirstOrDefault overwrites the placeholder object, so this returns null when no row has
        /// the given NO.
        /// </summary>
        public Models.Doaa GetDoaaDetails(int no)
        {
            Models.Doaa doaa = new Models.Doaa();
            lock (collisionLock)
            {
                using (var connection = getSQLConnection())
                    doaa = connection.Table<Models.Doaa>().FirstOrDefault(dd => dd.NO.Equals(no));
            }

            return doaa;
        }

        /// <summary>
        /// Reads the row under the lock, then flips Isfav and saves it outside the lock on a second
        /// connection; a row with Isfav false becomes true. If no row matches, doaa is null and the
        /// toggle throws.
        /// </summary>
        public void SetFav(int no)
        {
            Models.Doaa doaa = new Models.Doaa();
            lock (collisionLock)
            {
                using (var dbConnection = getSQLConnection())
                    doaa = dbConnection.Table<Models.Doaa>().FirstOrDefault(dd => dd.NO.Equals(no));
            }
            doaa.Isfav = !doaa.Isfav;
            using (var conn = getSQLConnection())
                conn.Update(doaa);
        }

        /// <summary>
        /// Returns the rows whose Description contains txt. The method has no catch, so connection
        /// or query errors propagate to the caller.
        /// </summary>
        public List<Models.Doaa> SearchDoaa(string txt)
        {
            List<Models.Doaa> entries = new List<Models.Doaa>();
            lock (collisionLock)
            {
                using (var connection = getSQLConnection())
                    entries = connection.Table<Models.Doaa>().Where(dd => dd.Description.Contains(txt)).ToList();
            }
            return entries;
        }

        /// <summary>
        /// Same text filter as SearchDoaa, narrowed to rows marked as favourite.
        /// </summary>
        public List<Models.Doaa> SearchFavDoaa(string txt)
        {
            List<Models.Doaa> entries = new List<Models.Doaa>();
            lock (collisionLock)
            {
                using (var connection = getSQLConnection())
                    entries = connection.Table<Models.Doaa>().Where(dd => dd.Description.Contains(txt)).Where(vv => vv.Isfav.Equals(true)).ToList();
            }
            return entries;
        }

        /// <summary>
        /// Builds a new collection of five fixed entries on each call, with file names 1.mp3 to
        /// 5.mp3 matching IDs 1 to 5 and the same cover image for all.
        /// </summary>
        public ObservableCollection<AudioDoaa> loadAudioFiles()
        {
            ObservableCollection<AudioDoaa> doaalist = new ObservableCollection<AudioDoaa>();

            AudioDoaa audioDoaa = new AudioDoaa();
            audioDoaa.ID = 1;
            audioDoaa.Title = "دعاء يا من علي العرش استوي";
            audioDoaa.FileName = "1.mp3";
            audioDoaa.Author = "الشيخ ادريس أبكر";
            audioDoaa.CoverImage = "abkar.jpg";
            doaalist.Add(audioDoaa);

            audioDoaa = new AudioDoaa();
            audioDoaa.ID = 2;
            audioDoaa.Title = "دعاءالقيام للشيخ ادريس ابكر";
            audioDoaa.FileName = "2.mp3";
            audioDoaa.Author = "الشيخ ادريس أبكر";
            audioDoaa.CoverImage = "abkar.jpg";
            doaalist.Add(audioDoaa);

            audioDoaa = new AudioDoaa();
            audioDoaa.ID = 3;
            audioDoaa.Title = "دعاءالقيام للشيخ عبد الرحمن السديس";
            audioDoaa.FileName = "3.mp3";
            audioDoaa.Author = "الشيخ  عبد الرحمن السديس";
            audioDoaa.CoverImage = "abkar.jpg";
            doaalist.Add(audioDoaa);

            audioDoaa = new AudioDoaa();
            audioDoaa.ID = 4;
            audioDoaa.Title = "دعاءالقيام للشيخ عبد الرحمن السديس";
            audioDoaa.FileName = "4.mp3";
            audioDoaa.Author = "الشيخ  عبد الرحمن السديس";
            audioDoaa.CoverImage = "abkar.jpg";
            doaalist.Add(audioDoaa);

            audioDoaa = new AudioDoaa();
            audioDoaa.ID = 5;
            audioDoaa.Title = "دعاءالقيام للشيخ ماهر المعيقلي";
            audioDoaa.FileName = "5.mp3";
            audioDoaa.Author = "الشيخ  ماهر المعيقلي";
            audioDoaa.CoverImage = "abkar.jpg";
            doaalist.Add(audioDoaa);

            return doaalist;
        }
        /// <summary>
        /// Builds four fixed entries with only ID, Title and Author set, so FileName and CoverImage
        /// are left at their defaults.
        /// </summary>
        public ObservableCollection<AudioDoaa> loadReference()
        {
            ObservableCollection<AudioDoaa> doaalist = new ObservableCollection<AudioDoaa>();

            AudioDoaa audioDoaa = new AudioDoaa();
            audioDoaa.ID = 1;
            audioDoaa.Title = "حصن المسلم ";
            audioDoaa.Author = "سعيد بن علي بن وهف القحطاني ";
            doaalist.Add(audioDoaa);

            audioDoaa = new AudioDoaa();
            audioDoaa.ID = 2;
            audioDoaa.Title = "صحيح الكلم الطيب";
            audioDoaa.Author = "الالباني";
            doaalist.Add(audioDoaa);

            audioDoaa = new AudioDoaa();
            audioDoaa.ID = 3;
            audioDoaa.Title = "الدعاء من الكتاب والسنة";
            audioDoaa.Author = "سعيد بن علي بن وهف القحطاني ";
            doaalist.Add(audioDoaa);

            audioDoaa = new AudioDoaa();
            audioDoaa.ID = 4;
            audioDoaa.Title = "دعاء تي في";
            audioDoaa.Author = "doaatv.com";
            doaalist.Add(audioDoaa);

            return doaalist;
        }

        /// <summary>
        /// First call: no stored ID, so it creates the DeviceDB table and stores a new GUID, which
        /// InsertDataDevice writes on its own connection. Later calls return the stored value, so
        /// the ID stays stable for as long as the database file exists.
        /// </summary>
        public string GetDeviceID()
        {
            string deviceID = "";
            if (!ChkDataExistDevice())
            {
                using (SQLiteConnection con = getSQLConnection())
                {
                    con.CreateTable<DeviceDB>();
                    deviceID = InsertDataDevice();
                }
            }
            else
            {
                deviceID = GetDataDevice();
            }
            return deviceID;
        }

        /// <summary>
        /// A null or empty stored ID, which GetDataDevice returns on any failure, counts as absent.
        /// </summary>
        public bool ChkDataExistDevice()
        {
            var deviceID = GetDataDevice();
            if (string.IsNullOrEmpty(deviceID))
                return false;
            return true;
        }

        /// <summary>
        /// The same GUID string is stored and returned, in Guid's default hyphenated 36-character
        /// form.
        /// </summary>
        public string InsertDataDevice()
        {
            Guid g = Guid.NewGuid();

            using (SQLiteConnection con = getSQLConnection())
            {
                DeviceDB deviceDB = new DeviceDB { DeviceGUID = g.ToString() };
                con.Insert(deviceDB);
            }

            return g.ToString();
        }

        /// <summary>
        /// Returns the first row's GUID. It returns null if the table is missing or empty
        /// (devices[0] then throws and is caught), or if the connection fails.
        /// </summary>
        public string GetDataDevice()
        {
            List<DeviceDB> devices = new List<DeviceDB>();
            string deviceID = null;
            try
            {
                using (SQLiteConnection con = getSQLConnection())
                {
                    devices = (from device in con.Table<DeviceDB>() select device).ToList();
                    deviceID = devices[0].DeviceGUID.ToString();
                }
            }
            catch (Exception)
            {
                deviceID = null;
            }

            return deviceID;
        }
    }
}
