/*
 * Supplies the DeviceData that DoaaBLL.InsertLogData posts with each log entry.
 */
using Doaa.Models;

namespace Doaa.Contracts.Services.General
{
    public interface IDeviceData
    {
        DeviceData GetDeviceData();
    }

}
