// Stand-in for the plant's SmartClient server, which commands the kilns: its REST service on 127.0.0.1,
// answering at its root every route the app's real managers call, from the plant held in memory.
// Start: mono PlantServer.exe PORT --user NAME:PASSWORD [--user ...] [--version 16.5.1.0] [--old]
// client.p12 (the client certificate served at /cert/download) was made with:
//   openssl req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 3650 -subj "/CN=SmartClient/O=Example Sawmill/OU=SC-100042"
//   openssl pkcs12 -export -legacy -in cert.pem -inkey key.pem -out client.p12 -passout pass:SmartClient
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PlantServer
{
	/// <summary>An error answered with an HTTP status and a message.</summary>
	public class HttpError : Exception
	{
		public readonly int Status;

		public HttpError(int status, string message) : base(message)
		{
			Status = status;
		}
	}

	/// <summary>The plant's REST service: sessions, routes and the plant they act on.</summary>
	public class Server
	{
		/// <summary>An open session of a user on a device.</summary>
		class Session
		{
			public string Id, User, DeviceHash, Language, DeviceToken;
		}

		/// <summary>One request: its route arguments (after the route name), body and session.</summary>
		class Call
		{
			public string[] Args;
			public string Body;
			public Session Session;
			public JToken Json => JToken.Parse(Body);
		}

		static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat, NullValueHandling = NullValueHandling.Ignore };

		readonly Dictionary<string, (bool Open, Func<Call, object> Handle)> routes = new Dictionary<string, (bool, Func<Call, object>)>();
		readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
		readonly byte[] certificate;
		readonly string clientSerial, certSerial;
		HttpListener listener;
		Thread thread;

		/// <summary>The plant the service commands.</summary>
		public readonly Plant Plant;

		/// <summary>User names and passwords that may log in.</summary>
		public readonly Dictionary<string, string> Users;

		/// <summary>Version in serverInfo; null makes it an old server that does not know the serverInfo route.</summary>
		public string Version = "16.5.1.0";

		/// <summary>Service modules in serverInfo, comma-separated names.</summary>
		public string ServiceModules = "LogBook,DocumentManagement,PlannedDryings";

		/// <summary>The customer's own wording of some app texts, per language: text id and text.</summary>
		public readonly Dictionary<string, List<(Guid Id, string Text)>> CustomerTexts = new Dictionary<string, List<(Guid, string)>>(StringComparer.OrdinalIgnoreCase)
		{
			// The app's texts "Block status" (title of the block overview) and "Server" (login page).
			["DE"] = new List<(Guid, string)> { (new Guid("1dd9ffd6-3ee2-4373-8aed-f09052c0b95f"), "Trockenkammern"), (new Guid("b47ae753-758e-4ebb-9bd1-8e9353c3b0b7"), "Anlage") },
			["EN"] = new List<(Guid, string)> { (new Guid("1dd9ffd6-3ee2-4373-8aed-f09052c0b95f"), "Drying kilns"), (new Guid("b47ae753-758e-4ebb-9bd1-8e9353c3b0b7"), "Plant") },
		};

		/// <summary>Where each request is written, one line each (null: nowhere).</summary>
		public TextWriter Log;

		public Server(IDictionary<string, string> users)
		{
			Users = new Dictionary<string, string>(users);
			Plant = Plant.CreateDefault();
			using (var stream = typeof(Server).Assembly.GetManifestResourceStream("PlantServer.client.p12"))
			using (var memory = new MemoryStream())
			{
				stream.CopyTo(memory);
				certificate = memory.ToArray();
			}
			var client = new X509Certificate2(certificate, "SmartClient");
			clientSerial = client.Subject.Split(',').Select(p => p.Trim()).First(p => p.StartsWith("OU=")).Substring(3);
			certSerial = client.SerialNumber;
			addRoutes();
		}

		/// <summary>The address the app is given as its server, e.g. http://127.0.0.1:5080.</summary>
		public string Url { get; private set; }

		/// <summary>Starts listening on 127.0.0.1 at the port.</summary>
		public void Start(int port)
		{
			Url = "http://127.0.0.1:" + port;
			listener = new HttpListener();
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			thread = new Thread(listen) { IsBackground = true, Name = "PlantServer" };
			thread.Start();
		}

		/// <summary>Stops listening.</summary>
		public void Stop()
		{
			listener.Close();
			thread.Join(2000);
		}

		public static void Main(string[] args)
		{
			var users = new Dictionary<string, string>();
			int port;
			if (args.Length == 0 || !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: PlantServer.exe PORT --user NAME:PASSWORD [--user ...] [--version VERSION] [--old]");
				Environment.Exit(2);
				return;
			}
			var server = new Server(users) { Log = Console.Out };
			for (int i = 1; i < args.Length; i++)
			{
				if (args[i] == "--user" && i + 1 < args.Length && args[i + 1].Contains(":"))
				{
					string[] pair = args[++i].Split(new[] { ':' }, 2);
					server.Users[pair[0]] = pair[1];
				}
				else if (args[i] == "--version" && i + 1 < args.Length)
					server.Version = args[++i];
				else if (args[i] == "--old")
					server.Version = null;
				else
				{
					Console.Error.WriteLine("unknown argument: " + args[i]);
					Environment.Exit(2);
				}
			}
			server.Start(port);
			Console.WriteLine($"Plant server at {server.Url} (version {server.Version ?? "old, no serverInfo"}), users: {string.Join(", ", server.Users.Keys)}");
			Console.WriteLine($"Client certificate link: {server.Url}/cert");
			Thread.Sleep(Timeout.Infinite);
		}

		void listen()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => answer(context));
			}
		}

		void answer(HttpListenerContext context)
		{
			var request = context.Request;
			var response = context.Response;
			// The raw path is split before its segments are unescaped, so a segment may hold "/" or "#".
			string[] path = request.RawUrl.Split('?')[0].Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
			string key = request.HttpMethod + " " + path[0];
			int status = 200;
			byte[] reply;
			string type = "application/json; charset=utf-8";
			try
			{
				(bool Open, Func<Call, object> Handle) route;
				if (!routes.TryGetValue(key, out route))
					throw new HttpError(404, $"No route '{request.HttpMethod} {path[0]}'.");
				var call = new Call { Args = path.Skip(1).ToArray() };
				using (var bodyReader = new StreamReader(request.InputStream, Encoding.UTF8))
					call.Body = bodyReader.ReadToEnd();
				object result;
				lock (Plant)
				{
					if (!route.Open && (call.Args.Length == 0 || !sessions.TryGetValue(call.Args[0], out call.Session)))
						throw new HttpError(401, "Unknown or expired session.");
					result = route.Handle(call);
				}
				if (result is byte[] bytes)
				{
					reply = bytes;
					type = "application/x-pkcs12";
				}
				else
					reply = Encoding.UTF8.GetBytes(result == null ? "" : JsonConvert.SerializeObject(result, jsonSettings));
			}
			catch (Exception ex)
			{
				status = ex is HttpError error ? error.Status : ex is ArgumentException || ex is FormatException || ex is JsonException ? 400 : 500;
				reply = Encoding.UTF8.GetBytes(ex.Message);
				type = "text/plain; charset=utf-8";
			}
			Log?.WriteLine($"{DateTime.Now:HH:mm:ss} {request.HttpMethod} {request.Url.AbsolutePath} -> {status}{(status >= 400 ? " " + Encoding.UTF8.GetString(reply) : "")}");
			try
			{
				response.StatusCode = status;
				response.ContentType = type;
				response.ContentLength64 = reply.Length;
				response.OutputStream.Write(reply, 0, reply.Length);
				response.Close();
			}
			catch (Exception)
			{
				// The client has gone.
			}
		}

		/// <summary>Adds a route; open routes need no session.</summary>
		void route(string verb, string name, Func<Call, object> handle, bool open = false)
		{
			routes[verb + " " + name] = (open, handle);
		}

		Kiln kiln(string id)
		{
			Guid guid;
			return Guid.TryParse(id, out guid) ? Plant.Kilns.FirstOrDefault(k => k.Id == guid) ?? throw new HttpError(404, $"No kiln '{id}'.") : throw new HttpError(400, $"Bad kiln id '{id}'.");
		}

		static int lang(string iso) => string.Equals(iso, "DE", StringComparison.OrdinalIgnoreCase) ? 0 : 1;

		Session open(string user, string password, string deviceHash, string language)
		{
			string known;
			if (user == null || !Users.TryGetValue(user, out known) || known != password)
				throw new HttpError(403, "Wrong user name or password.");
			var session = new Session { Id = Guid.NewGuid().ToString("N"), User = user, DeviceHash = deviceHash, Language = language };
			sessions[session.Id] = session;
			return session;
		}

		void addRoutes()
		{
			// Sessions.
			route("GET", "serverInfo", c => Version == null ? throw new HttpError(404, "No route 'GET serverInfo'.") : new { Version, ServiceModules }, true);
			route("PUT", "getToken", c =>
			{
				var info = c.Json;
				if (Version != null && ((string)info["S"] != clientSerial || !string.Equals((string)info["C"], certSerial, StringComparison.OrdinalIgnoreCase)))
					throw new HttpError(403, "Unknown client certificate.");
				var session = open((string)info["U"], (string)info["P"], (string)info["D"], (string)info["L"]);
				session.DeviceToken = (string)info["T"];
				return session.Id;
			}, true);
			// The old servers' login; a new server answers only the PUT with the certificate's data.
			route("GET", "getToken", c => Version != null ? throw new HttpError(404, "No route 'GET getToken'.") : open(c.Args.ElementAtOrDefault(0), c.Args.ElementAtOrDefault(1), null, null).Id, true);
			route("DELETE", "returnToken", c =>
			{
				sessions.Remove(c.Args[0]);
				return null;
			}, true);
			route("DELETE", "disconnectDevice", c =>
			{
				string hash = JsonConvert.DeserializeObject<string>(c.Body);
				foreach (var session in sessions.Values.Where(s => s.DeviceHash == hash).ToList())
					sessions.Remove(session.Id);
				return null;
			}, true);
			route("PUT", "deviceToken", c =>
			{
				c.Session.DeviceToken = (string)c.Json["DeviceToken"];
				return null;
			});
			route("GET", "customerLanguageTexts", c => CustomerTexts.TryGetValue(c.Args[0], out var texts) ? texts.Select(t => new { Id = t.Id.ToString(), t.Text }).ToList() : null, true);
			route("GET", "cert", c => c.Args.ElementAtOrDefault(0) == "download" ? certificate : throw new HttpError(404, "No such file."), true);

			// Blocks, kilns and their states.
			route("GET", "blocks", c => Plant.Blocks.Select(b => new { Id = b.Id.ToString(), b.Name, Kilns = Plant.Kilns.Where(k => k.BlockId == b.Id).Select(kilnInfo).ToList() }).ToList());
			route("GET", "kilns", c => Plant.Kilns.Select(kilnInfo).ToList());
			route("GET", "kilnState", c => kilnState(kiln(c.Args[1]), lang(c.Args.ElementAtOrDefault(2))));
			route("GET", "blockKilnStates", c => Plant.Kilns.Where(k => k.BlockId.ToString() == c.Args[1]).Select(k => kilnState(k, lang(c.Args[2]))).ToList());
			route("GET", "woodMoisture", c =>
			{
				var k = kiln(c.Args[1]);
				return new { KilnId = k.Id.ToString(), ValueInfos = Plant.SortedMPs(k).Select((v, i) => new { Usage = Plant.Usage(k, i), Value = v }).ToList() };
			});
			route("GET", "woodTemperature", c =>
			{
				var k = kiln(c.Args[1]);
				bool any = k.WoodTemps.Length > 0;
				return new { KilnId = k.Id.ToString(), AvgTemperature = any ? Math.Round(k.WoodTemps.Average(), 1) : (double?)null, MinTemperature = any ? k.WoodTemps.Min() : (double?)null, MaxTemperature = any ? k.WoodTemps.Max() : (double?)null, ValueInfos = k.WoodTemps.Select(v => new { Use = true, Value = v }).ToList() };
			});
			route("GET", "currentDrying", c => dryingInfo(kiln(c.Args[1]).Drying));
			route("GET", "plannedDryings", c => Plant.PlannedDryings.Where(d => c.Args.Length < 2 || d.KilnId == kiln(c.Args[1]).Id).Select(dryingInfo).ToList());
			route("PUT", "kboSettings", c =>
			{
				var settings = c.Json;
				double? moisture = (double?)settings["FinalMoisture"];
				if (moisture == null || moisture <= 0 || moisture >= 100)
					throw new HttpError(400, "Final moisture must lie between 0 and 100 %.");
				kiln(c.Args[1]).NominalFinalMoisture = moisture.Value;
				return null;
			});

			// Alarms.
			route("GET", "alarms", c => Plant.CurrentAlarms.Select(alarmInfo).ToList());
			route("GET", "kilnAlarms", c => Plant.CurrentAlarms.Where(a => a.KilnId == kiln(c.Args[1]).Id).Select(alarmInfo).ToList());
			route("GET", "blockAlarms", c => Plant.CurrentAlarms.Where(a => Plant.Kilns.Any(k => k.Id == a.KilnId && k.BlockId.ToString() == c.Args[1])).Select(alarmInfo).ToList());
			route("GET", "unacknowledgedAlarms", c => Plant.Alarms.Count(Plant.IsUnacknowledged));
			route("PUT", "alarms", c =>
			{
				var alarm = Plant.Alarms.FirstOrDefault(a => a.Id.ToString() == c.Args[1]) ?? throw new HttpError(404, $"No alarm '{c.Args[1]}'.");
				Plant.Acknowledge(alarm, c.Session.User);
				return null;
			});

			// State changes, function test and gate lift.
			route("GET", "userGroupsForStartFunctionTest", c => Plant.UserGroups.Select(g => new { Id = g.Id.ToString(), g.Name }).ToList());
			route("GET", "phasesForContinue", c =>
			{
				var k = kiln(c.Args[1]);
				int l = lang(c.Session.Language);
				return Enumerable.Range(0, k.Program.Phases.Length).Select(i => new { Id = k.Program.PhaseId(i).ToString(), LangText = k.Program.Phases[i][l] }).ToList();
			});
			route("PUT", "kilnState", c => changeState(c, null, null, null));
			route("PUT", "kilnStateWithUserGroupId", c => changeState(c, guid(c.Args[2]), null, null));
			route("PUT", "kilnStateWithDryingId", c => changeState(c, null, guid(c.Args[2]), null));
			route("PUT", "kilnStateWithPhaseId", c => changeState(c, null, null, guid(c.Args[2])));
			route("GET", "functionTest", c => functionTestInfo(kiln(c.Args[1]), lang(c.Args.ElementAtOrDefault(2) ?? c.Session.Language)));
			route("PUT", "functionTest", c =>
			{
				var k = kiln(c.Args[1]);
				if (k.State != KilnState.FunctionTest)
					throw new HttpError(400, $"Kiln '{k.Name}' is not in function test.");
				var r = c.Json;
				Func<string, int?> percent = name => r[name] == null || r[name].Type == JTokenType.Null ? (int?)null : (int)r[name] >= 0 && (int)r[name] <= 100 ? (int)r[name] : throw new HttpError(400, name + " must lie between 0 and 100.");
				Func<string, bool?> flag = name => r[name] == null || r[name].Type == JTokenType.Null ? (bool?)null : (bool)r[name];
				k.AlarmLamp = flag("AlarmLamp") ?? k.AlarmLamp;
				k.StartLamp = flag("StartLamp") ?? k.StartLamp;
				k.SpecificAlarm = flag("SpecificAlarm") ?? k.SpecificAlarm;
				k.SteamBasin = flag("SteamBasin") ?? k.SteamBasin;
				k.HeatPump = flag("HeatPump") ?? k.HeatPump;
				k.Heating = percent("HeatPumpValue") ?? k.Heating;
				k.Fan = percent("FanValue") ?? k.Fan;
				k.Flap = percent("DehumValue") ?? k.Flap;
				k.Hum1 = percent("Hum1Value") ?? k.Hum1;
				k.Hum2 = percent("Hum2Value") ?? k.Hum2;
				k.HumA = percent("HumAValue") ?? k.HumA;
				k.FanDirection = percent("FanAirDirection") + 1 ?? k.FanDirection;
				return null;
			});
			route("GET", "kilnSpecifications", c => Plant.Kilns.Select(k => new { k.HasGateLift, KilnId = k.Id }).ToList());
			route("PUT", "liftGate", c =>
			{
				var k = kiln(c.Args[1]);
				if (!k.HasGateLift)
					throw new HttpError(400, $"Kiln '{k.Name}' has no gate lift.");
				Plant.AddAlarm(k, "Tor angehoben von " + c.Session.User, "Tor", 32, AlarmState.Upcoming, DateTime.Now);
				return null;
			});

			// Drying assistant.
			route("GET", "dryingAssistantSettings", c =>
			{
				var a = kiln(c.Args[1]).Assistant;
				return new { DryingAssistantEnabled = a.Enabled, DryingAssistantEFKSetting = (int)a.EFKSetting, DryingAssistantTRFSetting = (int)a.TRFSetting, DryingAssistantMin = a.Min, DryingAssistantMax = a.Max, DryingAssistantEFKCustomMPs = a.EFKCustom, DryingAssistantTRFCustomMPs = a.TRFCustom };
			});
			route("PUT", "dryingAssistantSettings", c =>
			{
				var k = kiln(c.Args[1]);
				k.Assistant = assistant(c.Json, k);
				return null;
			});
			route("PUT", "dryingAssistantPreview", c =>
			{
				var k = kiln(c.Args[1]);
				var pick = Plant.Pick(k, assistant(c.Json, k));
				return new { EFKPreview = Plant.Average(pick.Efk), EFKValues = pick.Efk, TRFPreview = Plant.Average(pick.Trf), TRFValues = pick.Trf };
			});

			// Trends.
			route("PUT", "trendAttributes", c =>
			{
				int l = lang(c.Args[1]);
				int mps = Plant.Kilns.Max(k => k.MPs.Length);
				var all = Plant.Trends.Select(t => new { Id = t.Id, Name = l == 0 ? t.De : t.En, t.Divisor, t.Color })
					.Concat(Enumerable.Range(0, mps).Select(i => new { Id = Plant.FirstMpTrendId + i, Name = $"{(l == 0 ? "Holzfeuchte-MP" : "Wood moisture MP")} {i + 1} [%]", Divisor = 10, Color = unchecked((int)0xFF556B2F) + i * 0x1020 }));
				var ids = c.Json.ToObject<int[]>();
				return all.Where(t => ids.Contains(t.Id)).Select(t => new { t.Id, t.Name, ValueDivisor = t.Divisor, TrendColor = t.Color, Hysteresis = 0 }).ToList();
			});
			route("PUT", "currentTrendData", c =>
			{
				var k = kiln(c.Args[1]);
				var r = c.Json;
				DateTime from = ((DateTime?)r["FromDate"] ?? DateTime.Now.AddHours(-3)).ToLocalTime();
				var ids = (r["TrendIds"]?.ToObject<int[]>() ?? new int[0]).Intersect(Plant.TrendIds(k)).ToList();
				DateTime now = DateTime.Now;
				var values = new List<object>();
				for (DateTime at = from; at <= now; at = at.AddMinutes(10))
					values.AddRange(ids.Select(id => new { ItemId = id, TimeStamp = at, Value = Plant.TrendValue(k, id, at) }));
				return values;
			});
			route("PUT", "currentPlcValues", c =>
			{
				var k = kiln(c.Args[1]);
				DateTime now = DateTime.Now;
				return c.Json.ToObject<int[]>().Intersect(Plant.TrendIds(k)).Select(id => new { ItemId = id, TimeStamp = now, Value = Plant.TrendValue(k, id, now) }).ToList();
			});

			// Documents of the current drying.
			route("GET", "currentDryingDocuments", c =>
			{
				var d = kiln(c.Args[1]).Drying;
				return Plant.Documents.Where(doc => d != null && doc.OwnerId == d.Id).Select(doc => new { Id = doc.Id, doc.Name, doc.Note, doc.OriginalFileName, DryingId = doc.OwnerId }).ToList();
			});
			route("PUT", "currentDryingDocuments", c =>
			{
				var k = kiln(c.Args[1]);
				if (k.Drying == null)
					throw new HttpError(400, $"Kiln '{k.Name}' has no current drying.");
				storeDocument(c.Json, k.Drying.Id);
				return null;
			});
			route("GET", "documentContent", c => (Plant.Documents.FirstOrDefault(d => d.Id.ToString() == c.Args[1]) ?? throw new HttpError(404, $"No document '{c.Args[1]}'.")).Content.Select(b => (int)b).ToList());

			// Log book.
			route("GET", "logBookPriorities", c => Plant.Priorities.Select((p, i) => new { Priority = i, Name = p.Name[lang(c.Session.Language)], p.LanguageId }).ToList());
			route("GET", "logBookTypes", c => Plant.LogBookTypes.Select(t => new { ID = t.Id, Name = t.Name[lang(c.Session.Language)], t.LanguageId }).ToList());
			route("GET", "logBookTypeStates", c => Plant.LogBookTypes.SelectMany(t => t.States.Select((s, i) => new { ID = s.Id, TypeId = t.Id, Order = i, IsDeleted = false, IsEndState = s.IsEnd, s.LanguageId, Name = s.Name[lang(c.Session.Language)] })).ToList());
			route("GET", "enabledStatesNewLogBookEntry", c => enabledStates(kiln(c.Args[1]), null));
			route("GET", "openLogBookEntries", c =>
			{
				var k = kiln(c.Args[1]);
				if (c.Args.Length > 2)
				{
					var entry = k.LogBook.FirstOrDefault(e => e.Id.ToString() == c.Args[2]);
					return entry == null ? null : entryInfo(k, entry, lang(c.Session.Language));
				}
				return k.LogBook.OrderBy(e => e.Number).Select(e => entryInfo(k, e, lang(c.Session.Language))).ToList();
			});
			route("PUT", "openLogBookEntries", c =>
			{
				var k = kiln(c.Args[1]);
				saveEntry(k, c.Json, c.Session.User);
				return null;
			});
		}

		static Guid guid(string text) => Guid.TryParse(text, out var id) ? id : throw new HttpError(400, $"Bad id '{text}'.");

		static object kilnInfo(Kiln k) => new { Id = k.Id.ToString(), BlockId = k.BlockId.ToString(), k.Name };

		object kilnState(Kiln k, int l)
		{
			var control = Plant.ControlValues(k);
			double elapsed = k.Drying == null ? 0 : Plant.Elapsed(k);
			bool ft = k.State == KilnState.FunctionTest;
			return new
			{
				KilnAlias = k.Name, KilnAliasShort = k.Name, State = (int)k.State, DryingId = k.Drying?.Id.ToString(), DryingProgram = k.Program.Name,
				DryingPhase = k.Program.Phases[k.Phase][l], DryingGuidanceValue = control.Trf, FinalHumidityControlValue = control.Efk,
				NominalFinalHumidityControlValue = k.NominalFinalMoisture, ProcessDurationHours = k.Drying == null ? (double?)null : Math.Round(elapsed, 2),
				RemainingProcessDurationHours = Plant.Remaining(k) == null ? null : (double?)Math.Round(Plant.Remaining(k).Value, 2), ElectricPower = k.Running ? k.ElectricPower : 0, ElectricEnergy = (int)(k.ElectricPower * elapsed),
				ThermicPower = k.Running ? k.ThermicPower : 0, ThermicEnergy = (int)(k.ThermicPower * elapsed), HasOpenLogBookEntries = k.LogBook.Any(), TempOutdoor = 8.5,
				TempClimateZone1 = new
				{
					Caption = "Zone 1", TempNomZone = k.TempNom, TempAct1Zone = k.TempAct1, TempAct1ZoneText = l == 0 ? "Ist-1" : "Act-1", TempAct2Zone = k.TempAct2,
					TempAct2ZoneText = l == 0 ? "Ist-2" : "Act-2", EmcNomZone = k.EmcNom, EmcAct1Zone = k.EmcAct1, EmcAct2Zone = k.EmcAct2, EntrySide = k.EntrySide
				},
				VntInfo = new { Vnt1Caption = "VNT(1)", Vnt1Act = k.Fan, Vnt1Nom = k.Fan, VntDir = k.FanDirection },
				HumInfo = new { Hum1Act = k.Hum1, Hum2Act = k.Hum2, HumAAct = k.HumA, SumHours = ft ? 0 : Math.Round(elapsed * 0.05, 2), SumPercent = (int)Math.Round(k.Hum1 * 0.8 + k.HumA * 0.2), SteamWaterCons = Math.Round(elapsed * 0.05 * 120, 1) },
				HeatingInfo = new { Heating1 = k.Heating, FlowTemperature1 = k.FlowTemperature, Suffix1 = "" },
				DehumInfo = new { Flap1Act = (double)k.Flap }
			};
		}

		static object dryingInfo(Drying d) => d == null ? null : new
		{
			Id = d.Id.ToString(), KilnId = d.KilnId.ToString(), d.Description, DryingProgramName = d.Program, d.Customer, d.Order, d.Charge, d.Dimension,
			d.WoodKind, d.Notes, d.WoodThickness, d.Volume, d.FinalMoisture, d.ProcessNumber
		};

		object alarmInfo(Alarm a) => new
		{
			Id = a.Id.ToString(), a.Text, TextLanguageId = a.TextId.ToString(), a.Category, CategoryLanguageId = a.CategoryId.ToString(), a.Group, GroupLanguageId = a.GroupId.ToString(),
			ActivationDate = a.Activated, DeactivationDate = a.Deactivated, AcknowlededDate = a.Acknowledged, AcknowlededBy = a.AcknowledgedBy, a.Kind, State = (int)a.State,
			BackgroundColor = Plant.IsUnacknowledged(a) ? unchecked((int)0xFFFF0000) : unchecked((int)0xFFFFA500)
		};

		object changeState(Call c, Guid? userGroup, Guid? drying, Guid? phase)
		{
			var k = kiln(c.Args[1]);
			var change = (StateChange)JsonConvert.DeserializeObject<int>(c.Body);
			if (!Enum.IsDefined(typeof(StateChange), change))
				throw new HttpError(400, $"Unknown state change {(int)change}.");
			if (userGroup != null && !Plant.UserGroups.Any(g => g.Id == userGroup))
				throw new HttpError(400, $"No user group '{userGroup}'.");
			Plant.ChangeState(k, change, drying, phase);
			return null;
		}

		object functionTestInfo(Kiln k, int l)
		{
			bool inTest = k.State == KilnState.FunctionTest;
			return new
			{
				k.AlarmLamp, k.StartLamp, k.SpecificAlarm, k.SteamBasin, k.HeatPump, HeatPumpValue = k.Heating, FanValue = k.Fan, FanAirDirection = k.FanDirection - 1,
				DehumValue = k.Flap, Hum1Value = k.Hum1, Hum2Value = k.Hum2, HumAValue = k.HumA, CanUseAndStopFunctionTest = inTest,
				CanStopFunctionTestErrorText = inTest ? null : l == 0 ? $"Kammer '{k.Name}' ist nicht im Funktionstest." : $"Kiln '{k.Name}' is not in function test."
			};
		}

		/// <summary>Drying assistant settings from a request; the custom points must name existing points.</summary>
		static DryingAssistant assistant(JToken s, Kiln k)
		{
			var a = new DryingAssistant
			{
				Enabled = (bool?)s["DryingAssistantEnabled"] ?? false, EFKSetting = (MpSetting)((int?)s["DryingAssistantEFKSetting"] ?? 0), TRFSetting = (MpSetting)((int?)s["DryingAssistantTRFSetting"] ?? 0),
				Min = (double?)s["DryingAssistantMin"] ?? 1, Max = (double?)s["DryingAssistantMax"] ?? 99,
				EFKCustom = s["DryingAssistantEFKCustomMPs"]?.ToObject<int[]>() ?? new int[0], TRFCustom = s["DryingAssistantTRFCustomMPs"]?.ToObject<int[]>() ?? new int[0]
			};
			if (a.EFKCustom.Concat(a.TRFCustom).Any(i => i < 0 || i >= k.MPs.Length))
				throw new HttpError(400, $"Kiln '{k.Name}' has {k.MPs.Length} measuring points.");
			return a;
		}

		void storeDocument(JToken d, Guid ownerId)
		{
			Guid id = (Guid)d["Id"];
			var content = d["Content"];
			var doc = Plant.Documents.FirstOrDefault(x => x.Id == id);
			if (doc == null)
				Plant.Documents.Add(doc = new Document { Id = id });
			doc.OwnerId = ownerId;
			doc.Name = (string)d["Name"];
			doc.Note = (string)d["Note"];
			doc.OriginalFileName = (string)d["OriginalFileName"];
			if (content != null && content.Type != JTokenType.Null)
				doc.Content = content.ToObject<byte[]>();
			if (string.IsNullOrWhiteSpace(doc.Name) || doc.Content == null)
				throw new HttpError(400, "A document needs a name and a content.");
		}

		object enabledStates(Kiln k, LogBookEntry entry) => new
		{
			AddDocumentEnabled = true, DeleteDocumentEnabled = true, EditDocumentEnabled = true, EditDocumentPropertiesEnabled = true,
			PriorityEnabled = true, ShortTextEnabled = true, StateEnabled = true, TextEnabled = true, TypeEnabled = entry == null
		};

		object entryInfo(Kiln k, LogBookEntry e, int l)
		{
			var type = Plant.LogBookTypes.First(t => t.Id == e.TypeId);
			var state = type.States.First(s => s.Id == e.StateId);
			return new
			{
				e.Id, e.Number, Priority = new { Priority = e.Priority, Name = Plant.Priorities[e.Priority].Name[l], Plant.Priorities[e.Priority].LanguageId },
				PriorityColor = Plant.PriorityColors[e.Priority], Type = new { ID = type.Id, Name = type.Name[l], type.LanguageId },
				State = new { ID = state.Id, Name = state.Name[l], state.LanguageId }, e.ShortText, e.Text,
				ChangedByUser = e.ChangedBy, ChangedDate = e.Changed, EnabledStates = enabledStates(k, e),
				Documents = e.Documents.Select(d => new { d.Id, d.Name, d.Note, d.OriginalFileName, LogBookEntryId = e.Id }).ToList()
			};
		}

		/// <summary>Adds or updates an open entry; an end state closes it (it leaves the open entries).</summary>
		void saveEntry(Kiln k, JToken j, string user)
		{
			Guid id = (Guid)j["Id"];
			var type = Plant.LogBookTypes.FirstOrDefault(t => t.Id == (Guid)j["TypeId"]) ?? throw new HttpError(400, "Unknown log book type.");
			var state = type.States.FirstOrDefault(s => s.Id == (Guid)j["StateId"]);
			if (state.Id == Guid.Empty)
				throw new HttpError(400, $"State is not a state of type '{type.Name[1]}'.");
			if (string.IsNullOrWhiteSpace((string)j["ShortText"]))
				throw new HttpError(400, "The short text must not be empty.");
			var entry = k.LogBook.FirstOrDefault(e => e.Id == id);
			if (entry == null)
			{
				if (Plant.Kilns.Any(other => other.LogBook.Any(e => e.Id == id)))
					throw new HttpError(400, "The entry belongs to another kiln.");
				k.LogBook.Add(entry = new LogBookEntry { Id = id, TypeId = type.Id, Number = k.LogBook.Select(e => e.Number).DefaultIfEmpty(0).Max() + 1 });
			}
			else if (entry.TypeId != type.Id)
				throw new HttpError(400, "The type of an entry cannot be changed.");
			entry.Priority = Math.Max(0, Math.Min(2, (int?)j["Priority"] ?? 1));
			entry.StateId = state.Id;
			entry.ShortText = (string)j["ShortText"];
			entry.Text = (string)j["Text"];
			entry.ChangedBy = user;
			entry.Changed = DateTime.Now;
			foreach (var deleted in j["DeletedDocumentIds"]?.ToObject<Guid[]>() ?? new Guid[0])
				entry.Documents.RemoveAll(d => d.Id == deleted);
			foreach (var d in j["UploadedDocuments"] ?? new JArray())
			{
				storeDocument(d, entry.Id);
				var doc = Plant.Documents.First(x => x.Id == (Guid)d["Id"]);
				if (!entry.Documents.Contains(doc))
					entry.Documents.Add(doc);
			}
			if (state.IsEnd)
				k.LogBook.Remove(entry);
		}
	}
}
