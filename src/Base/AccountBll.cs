using Doaa.Models;
using Plugin.Share;
using Plugin.Share.Abstractions;
using System.Threading.Tasks;

namespace Doaa.Base
{
    public class AccountBll : BaseBll
    {
        /// <summary>
        /// Posts the device model text as the action of a log entry, through the same log API as
        /// DoaaBLL.InsertLogData.
        /// </summary>
        public Task<DeviceData> InsertParentLogDataAsync(string model)
        {
            return new DoaaBLL().InsertLogData(model);
        }

        /// <summary>
        /// Hands the app's name to the share sheet.
        /// </summary>
        public Task<bool> Share()
        {
            return CrossShare.Current.Share(new ShareMessage
            {
                Text = "من دعاء النبي",
                Title = "من دعاء النبي"
            });
        }
    }
}
