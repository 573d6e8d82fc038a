using System;
using System.Drawing;
using System.Linq;
using SYSAVIA.Shared.Monitoring.DomainItems;
using Newtonsoft.Json;

namespace SYSAVIA.Shared.Monitoring.BusinessLogic {
	/// <summary>
	/// Stellt Methoden bereit, die auf Monitoring-Mitgliedern arbeiten.
	/// </summary>
	public static class Helper {
		/// <summary>Liefert die Farbe und die dazugehörige Hex-Zahl für einen Event-Status.</summary>
		/// <returns>Tuple. Item1 ist System.Drawing.Color. Item2 ist Hex-Zahl der Farbe.</returns>
        public static Tuple<Color, string> GetEventStateColor(MonitoringEventState eventState) {
			var hex = "000000";
            if (eventState == MonitoringEventState.Upcoming) {
				hex = "FF0000";
            } else if (eventState == MonitoringEventState.WorkedOn) {
				hex = "FFA500";
            } else if (eventState == MonitoringEventState.Cleared || eventState == MonitoringEventState.ClearedAcknowledged) {
				hex = "008000";
			}

			return new Tuple<Color, string>(getColorFromHex(hex), hex);
		}

		/// <summary>
		/// Liefert den Text eines Event-Status.
		/// </summary>
		/// <param name="eventState">Event-Status.</param>
		/// <returns>Text.</returns>
		public static string GetEventStateText(MonitoringEventState eventState) {
			string retVal = string.Empty;
			if(eventState == MonitoringEventState.Upcoming) {
				retVal = "Gekommen";
			} else if(eventState == MonitoringEventState.WorkedOn) {
				retVal = "In Bearbeitung";
			} else if(eventState == MonitoringEventState.Cleared) {
				retVal = "Gegangen";
			} else if(eventState == MonitoringEventState.ClearedAcknowledged) {
				retVal = "Gegangen quittiert";
			}
			return retVal;
		}

		/// <summary>
		/// Liefert den Text eines Events anhand der portablen Darstellung.
		/// </summary>
		/// <param name="serializedMonitoringEventText">Serialisierter Text.</param>
		/// <returns>Text.</returns>
		public static string GetEventText(string serializedMonitoringEventText) {
			return GetEventText(JsonConvert.DeserializeObject<MonitoringEventText>(serializedMonitoringEventText));
		}

		/// <summary>
		/// Liefert den Text eines Events.
		/// </summary>
		/// <param name="eventText">Eventtext.</param>
		/// <returns>Text.</returns>
		public static string GetEventText(MonitoringEventText eventText) {
			string defaultText = eventText.DefaultText;
			if(eventText.Parameters != null) {
				for(int i = 0; i < eventText.Parameters.Count; i++) {
					if(defaultText.Contains("{" + i + "}")) {
						defaultText = defaultText.Replace("{" + i + "}", eventText.Parameters[i].DefaultText);
					}
				}
			}
			return defaultText;
		}

		/// <summary>Liefert die Farbe und die dazugehörige Hex-Zahl für einen Event-Typ.</summary>
		/// <returns>Tuple. Item1 ist System.Drawing.Color. Item2 ist Hex-Zahl der Farbe.</returns>
        public static Tuple<Color, string> GetEventTypeColor(MonitoringEventType eventType) {
            var hex = "000000";
            if (eventType == MonitoringEventType.Information) {
                hex = "0094FF";
            } else if (eventType == MonitoringEventType.ErrorActive || eventType == MonitoringEventType.Error) {
                hex = "FF0000";
            } else if (eventType == MonitoringEventType.ErrorInactive) {
                hex = "267F00";
            }

            return new Tuple<Color, string>(getColorFromHex(hex), hex);
		}

        private static Color getColorFromHex(string hex)
        {
            if (hex.Length == 6)
            {
                hex = "FF" + hex;
            }

            int argb;
            if (int.TryParse(hex, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out argb))
            {
                return Color.FromArgb(argb);
            }
            else
            {
                return Color.Black;
            }
        }

		/// <summary>
		/// Liefert den Text eines Event-Typs.
		/// </summary>
		/// <param name="eventType">Event-Typ.</param>
		/// <returns>Text.</returns>
		public static string GetEventTypeText(MonitoringEventType eventType) {
			string retVal = string.Empty;
			if(eventType == MonitoringEventType.Information) {
				retVal = "INFORMATION";
			} else if(eventType == MonitoringEventType.ErrorActive || eventType == MonitoringEventType.Error) {
				retVal = "PROBLEM";
			} else if(eventType == MonitoringEventType.ErrorInactive) {
				retVal = "OK";
			}
			return retVal;
		}
	}
}
