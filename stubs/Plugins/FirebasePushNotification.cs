// Stand-in for Plugin.FirebasePushNotification (not served here). The push service is a server:
// this keeps the subscribed topics and lets the start deliver a received or an opened
// notification with its data.
using Plugin.FirebasePushNotification.Abstractions;
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification.Abstractions
{
    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public string Token { get; set; }
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public IDictionary<string, object> Data { get; set; }
    }
}

namespace Plugin.FirebasePushNotification
{
    public static class CrossFirebasePushNotification
    {
        public static FirebasePushNotificationImplementation Current { get; } = new FirebasePushNotificationImplementation();
    }

    public class FirebasePushNotificationImplementation
    {
        public event EventHandler<FirebasePushNotificationTokenEventArgs> OnTokenRefresh;
        public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationReceived;
        public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationOpened;
        public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationDeleted;
        public event EventHandler OnNotificationError;

        public ISet<string> SubscribedTopics { get; } = new HashSet<string>();

        /// <summary>
        /// Subscribe only records topics in this set, unlike the plugin, which subscribes the
        /// device with Firebase Cloud Messaging. The token, deleted and error events are never
        /// raised here.
        /// </summary>
        public void Subscribe(string[] topics) => SubscribedTopics.UnionWith(topics);

        public void Receive(IDictionary<string, object> data) =>
            OnNotificationReceived?.Invoke(this, new FirebasePushNotificationDataEventArgs { Data = data });

        public void Open(IDictionary<string, object> data) =>
            OnNotificationOpened?.Invoke(this, new FirebasePushNotificationDataEventArgs { Data = data });
    }
}
