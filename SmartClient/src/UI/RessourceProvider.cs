/*
 * Loads embedded images and one binary file from the assembly's manifest resources and caches each
 * result by its full resource name, so repeated requests return the same object. The public
 * getters map a domain value (alarm number, kiln status or flags) to a namespace prefix and file
 * name. Each mapped request goes through getRessource, which builds the id and checks the shared
 * concurrent dictionary. Only on a miss does it call a loader delegate: getImageSource for images,
 * or getCertBytes for raw bytes. Callers reach the single instance through Instance, since the
 * constructor is private.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Interfaces;
using Xamarin.Forms;

using SmartClient.DomainItems;

namespace SmartClient.UI
{
    public class RessourceProvider : ISingleton
    {
        /// <summary>
        /// Values are ImageSource or byte[] depending on the loader, and getRessource casts them
        /// back, so a given id must always be requested with the same type.
        /// </summary>
        private readonly ConcurrentDictionary<string, object> ressourceById;

        public static RessourceProvider Instance
        {
            get
            {
                // Passes Singleton a factory for the private constructor, which is the only way
                // this class can be created from outside.
                return Singleton<RessourceProvider>.GetInstance(() => new RessourceProvider());
            }
        }

        public ImageSource GetAlarmImage(int alarmKind)
        {
            return getAlarmImage(alarmKind);
        }

        public byte[] GetETCert()
        {
            // The cached array is returned by reference, so a caller that modifies it changes what
            // later callers receive.
            return getRessource("SmartClient.Resources.ET", "K5-ET.p12", getCertBytes);
        }

        public ImageSource GetKilnStatusImage(clsEnumsDryingStatusMainNetPC status)
        {
            return getKilnStatusImage(status);
        }

        public ImageSource GetOpenLogBookImage(bool large, bool useInfoImage)
        {
            return getOpenLogBookImage(large, useInfoImage);
        }

        public ImageSource GetOrderImage(bool descending)
        {
            return getOrderImage(descending);
        }

        public ImageSource GetSelectionImage(bool selected)
        {
            return getSelectionImage(selected);
        }

        private RessourceProvider()
        {
            ressourceById = new ConcurrentDictionary<string, object>();
        }

        private ImageSource getAlarmImage(int alarmKind)
        {
            // Only 1, 4, 8, 16 and 32 have images. Any other value, such as 0, 2 or 5, returns
            // null without touching the cache.
            switch (alarmKind)
            {
                case 1:
                    return getRessource("SmartClient.Resources.AlarmImages", "CriticalAlarm.png", getImageSource);

                case 4:
                    return getRessource("SmartClient.Resources.AlarmImages", "DryingTimeIncreasingAlarm.png", getImageSource);

                case 8:
                    return getRessource("SmartClient.Resources.AlarmImages", "ClimateInfluencingAlarm.png", getImageSource);

                case 16:
                    return getRessource("SmartClient.Resources.AlarmImages", "TemperatureInfluencingAlarm.png", getImageSource);

                case 32:
                    return getRessource("SmartClient.Resources.AlarmImages", "InformativeAlarm.png", getImageSource);

                default:
                    return null;
            }
        }

        private byte[] getCertBytes(string ressourceId)
        {
            // The id passed in, here "SmartClient.Resources.ET.K5-ET.p12", must match the embedded
            // resource name exactly.
            Stream stream = typeof(RessourceProvider).GetTypeInfo().Assembly.GetManifestResourceStream(ressourceId);
            // Length is cast to int so the whole stream can be read in one ReadBytes call.
            var length = (int)stream.Length;

            return new BinaryReader(stream).ReadBytes(length);
        }

        private ImageSource getImageSource(string id)
        {
            // getRessource stores this ImageSource, so later requests for the same image reuse
            // this object.
            return ImageSource.FromResource(id);
        }

        private ImageSource getKilnStatusImage(clsEnumsDryingStatusMainNetPC status)
        {
            // Several statuses share one image. Both Started values give start.png, and the four
            // Stopped values other than StoppedFinish give stopp.png. None shares halt.png with
            // StoppedFinish. Enum values not listed return null.
            switch (status)
            {
                case clsEnumsDryingStatusMainNetPC.FunctionTest:
                    return getRessource("SmartClient.Resources.StatusImages", "funktionstest.png", getImageSource);

                case clsEnumsDryingStatusMainNetPC.LogisticKilnDoingEmpty:
                    return getRessource("SmartClient.Resources.StatusImages", "wird_entladen.png", getImageSource);

                case clsEnumsDryingStatusMainNetPC.LogisticKilnDoingFill:
                    return getRessource("SmartClient.Resources.StatusImages", "wird_beladen.png", getImageSource);

                case clsEnumsDryingStatusMainNetPC.LogisticKilnEmpty:
                    return getRessource("SmartClient.Resources.StatusImages", "entladen.png", getImageSource);

                case clsEnumsDryingStatusMainNetPC.LogisticKilnFill:
                    return getRessource("SmartClient.Resources.StatusImages", "beladen.png", getImageSource);

                case clsEnumsDryingStatusMainNetPC.StartedNew:
                case clsEnumsDryingStatusMainNetPC.StartedContinue:
                    return getRessource("SmartClient.Resources.StatusImages", "start.png", getImageSource);

                case clsEnumsDryingStatusMainNetPC.StoppedBreak:
                case clsEnumsDryingStatusMainNetPC.StoppedSoftware:
                case clsEnumsDryingStatusMainNetPC.StoppedDigInput:
                case clsEnumsDryingStatusMainNetPC.StoppedWithFailure:
                    return getRessource("SmartClient.Resources.StatusImages", "stopp.png", getImageSource);

                case clsEnumsDryingStatusMainNetPC.None:
                case clsEnumsDryingStatusMainNetPC.StoppedFinish:
                    return getRessource("SmartClient.Resources.StatusImages", "halt.png", getImageSource);

                case clsEnumsDryingStatusMainNetPC.Waiting:
                    return getRessource("SmartClient.Resources.StatusImages", "warten.png", getImageSource);

                default:
                    return null;
            }
        }

        private ImageSource getOpenLogBookImage(bool large, bool useInfoImage)
        {
            string name;

            // The two flags pick one of four files. useInfoImage chooses info over notiz, and
            // large chooses the 52x52 variant. For example, large=true and useInfoImage=false give
            // notiz_color52x52.png.
            if (useInfoImage)
            {
                name = large ? "info_color52x52.png" : "info_color.png";
            }
            else
            {
                name = large ? "notiz_color52x52.png" : "notiz_color.png";
            }

            return getRessource("SmartClient.Resources.StatusImages", name, getImageSource);
        }

        private ImageSource getOrderImage(bool descending)
        {
            return descending ? getRessource("SmartClient.Resources.Misc", "OrderDescending.png", getImageSource) :
                                getRessource("SmartClient.Resources.Misc", "OrderAscending.png", getImageSource);
        }

        private T getRessource<T>(string namespacePrefix, string fileId, Func<string, T> getValue)
        {
            // For example, "SmartClient.Resources.Misc" and "Checked.png" give
            // "SmartClient.Resources.Misc.Checked.png", which serves as both the cache key and the
            // resource name handed to the loader.
            var id = namespacePrefix + "." + fileId;

            if (ressourceById.TryGetValue(id, out var value))
            {
                // A key first cached with a different type would throw InvalidCastException here.
                return (T)value;
            }

            // Loading runs without a lock, so two threads that miss the same id at once may both
            // load it.
            var loadedValue = getValue(id);
            // TryAdd keeps whichever value was stored first. A thread that loses that race still
            // returns its own loaded value rather than the stored one.
            ressourceById.TryAdd(id, loadedValue);

            return loadedValue;
        }

        private ImageSource getSelectionImage(bool selected)
        {
            return selected ? getRessource("SmartClient.Resources.Misc", "Checked.png", getImageSource) :
                              getRessource("SmartClient.Resources.Misc", "UnChecked.png", getImageSource);
        }
    }
}
