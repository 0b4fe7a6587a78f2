/*
 * Abstract per-platform device name, with an editor variant that always returns editor.
 */
using UnityEngine;

namespace UnityEngine.Advertisements
{
    internal abstract class DeviceInfoPlatform
    {
        public abstract string name();
    }

    internal class DeviceInfoEditor : DeviceInfoPlatform
    {
        public override string name()
        {
            return "editor";
        }
    }
}
