// Stand-in for the plant's SmartClient server, which commands the kilns: the plant it serves, held in memory
// (blocks, kilns and their state, alarms, dryings, drying assistant, function test, log book, documents, trends).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PlantServer
{
	/// <summary>Kiln states; names and order as the server's web access enum.</summary>
	public enum KilnState { None, StartedNew, StartedContinue, StoppedBreak, StoppedSoftware, StoppedDigInput, StoppedWithFailure, StoppedFinish, Waiting, FunctionTest, LogisticKilnFill, LogisticKilnDoingFill, LogisticKilnEmpty, LogisticKilnDoingEmpty, Steaming, DeAcidification }

	/// <summary>State change requests; names and order as the server's web access enum.</summary>
	public enum StateChange { StartNew, StartContinue, StartContinueAt, StopBreak, StopFinish, FunctionTestStart, FunctionTestStop, LogisticKilnFill, LogisticKilnDoingFill, LogisticKilnEmpty, LogisticKilnDoingEmpty }

	/// <summary>Alarm states; names and order as the server's web access enum.</summary>
	public enum AlarmState { Inactive, AcknowledgedCleared, Cleared, UpcomingAcknowledged, Upcoming, Reactivated }

	/// <summary>Measuring point choice of the drying assistant; names and order as the server's web access enum.</summary>
	public enum MpSetting { None, TheMoistestMp, The2MoistestMps, The3MoistestMps, The4MoistestMps, AllMpsWithoutMaxMin, AllMpsWithoutMax2Min, AllMpsWithout2Max2Min, AllMpsWithout2Min, Median2, Custom, TRFQuality, Default }

	/// <summary>A drying program and its phases (German and English names, hours per phase).</summary>
	public class DryingProgram
	{
		public string Name;
		public string[][] Phases;
		public double[] Hours;
		public Guid PhaseId(int index) => Plant.MakeId(Name + "/phase/" + index);
	}

	/// <summary>A drying, current in a kiln or planned.</summary>
	public class Drying
	{
		public Guid Id, KilnId;
		public string Description, Program, Customer, Order, Charge, Dimension, WoodKind, Notes;
		public float WoodThickness, Volume;
		public double FinalMoisture;
		public int ProcessNumber;
	}

	/// <summary>A stored document (drying photo or log book entry photo).</summary>
	public class Document
	{
		public Guid Id, OwnerId;
		public string Name, Note, OriginalFileName;
		public byte[] Content;
	}

	/// <summary>An alarm of a kiln or of the plant.</summary>
	public class Alarm
	{
		public Guid Id, KilnId, TextId, CategoryId, GroupId;
		public string Text, Category, Group, AcknowledgedBy;
		public DateTime Activated;
		public DateTime? Deactivated, Acknowledged;
		public int Kind;
		public AlarmState State;
	}

	/// <summary>An open log book entry of a kiln.</summary>
	public class LogBookEntry
	{
		public Guid Id, TypeId, StateId;
		public int Number, Priority;
		public string ShortText, Text, ChangedBy;
		public DateTime Changed;
		public List<Document> Documents = new List<Document>();
	}

	/// <summary>Log book entry types and their states (text ids shared with the app, German and English names).</summary>
	public class LogBookTypeDef
	{
		public Guid Id, LanguageId;
		public string[] Name;
		public (Guid Id, Guid LanguageId, string[] Name, bool IsEnd)[] States;
	}

	/// <summary>One kiln with its readings and outputs.</summary>
	public class Kiln
	{
		public Guid Id, BlockId;
		public string Name;
		public KilnState State;
		public DryingProgram Program;
		public int Phase;
		public DateTime StartedAt;
		public Drying Drying;
		public double TempNom, TempAct1, TempAct2, EmcNom, EmcAct1, EmcAct2, FlowTemperature, NominalFinalMoisture;
		public int EntrySide, Heating, Fan, FanDirection, Flap, Hum1, Hum2, HumA;
		public bool AlarmLamp, StartLamp, SpecificAlarm, SteamBasin, HeatPump;
		public double ElectricPower;
		public int ThermicPower;
		public double[] MPs = new double[0];
		public double[] WoodTemps = new double[0];
		public bool HasGateLift;
		public DryingAssistant Assistant = new DryingAssistant();
		public List<LogBookEntry> LogBook = new List<LogBookEntry>();
		public bool Running => State == KilnState.StartedNew || State == KilnState.StartedContinue;
	}

	/// <summary>Drying assistant settings of a kiln.</summary>
	public class DryingAssistant
	{
		public bool Enabled;
		public MpSetting EFKSetting = MpSetting.AllMpsWithoutMaxMin, TRFSetting = MpSetting.The2MoistestMps;
		public double Min = 6, Max = 80;
		// Null until custom points are set: the server then sends none.
		public int[] EFKCustom, TRFCustom;
	}

	/// <summary>
	/// The plant: blocks, kilns, alarms, planned dryings, documents, user groups and log book definitions.
	/// Callers lock on the instance while they read or change it.
	/// </summary>
	public class Plant
	{
		public readonly List<(Guid Id, string Name)> Blocks = new List<(Guid, string)>();
		public readonly List<Kiln> Kilns = new List<Kiln>();
		public readonly List<Alarm> Alarms = new List<Alarm>();
		public readonly List<Drying> PlannedDryings = new List<Drying>();
		public readonly List<Document> Documents = new List<Document>();
		public readonly List<(Guid Id, string Name)> UserGroups = new List<(Guid, string)>();
		public readonly List<LogBookTypeDef> LogBookTypes = new List<LogBookTypeDef>();
		public readonly (Guid LanguageId, string[] Name)[] Priorities =
		{
			(new Guid("6A67EE51-3623-446F-9591-A60A4F8DDB56"), new[] { "niedrig", "low" }), (new Guid("2F7E7DE0-1EFD-4240-9B59-56674039482E"), new[] { "normal", "normal" }),
			(new Guid("B29D0E88-CBB7-4FA8-85E5-BB3F3C4D0EAC"), new[] { "hoch", "high" })
		};
		public readonly int[] PriorityColors = { unchecked((int)0xFF4CAF50), unchecked((int)0xFF000000), unchecked((int)0xFFFF6666) };

		/// <summary>Trends the plant records: id, German and English caption, divisor, colour (the measuring points follow from FirstMpTrendId).</summary>
		public readonly List<(int Id, string De, string En, int Divisor, int Color)> Trends = new List<(int, string, string, int, int)>
		{
			(1, "Trocknungsführungswert [%]", "Drying guidance value [%]", 10, unchecked((int)0xFF008000)),
			(2, "Temperatur Soll [°C]", "Temperature nominal [°C]", 10, unchecked((int)0xFFFF0000)),
			(3, "Temperatur Ist-1 [°C]", "Temperature actual 1 [°C]", 10, unchecked((int)0xFFB22222)),
			(4, "Temperatur Ist-2 [°C]", "Temperature actual 2 [°C]", 10, unchecked((int)0xFFFF8C00)),
			(7, "Endfeuchtekontrollwert [%]", "Final moisture control value [%]", 10, unchecked((int)0xFF006400)),
			(44, "Gleichgewichtsfeuchte Soll [%]", "EMC nominal [%]", 10, unchecked((int)0xFF0000FF)),
			(45, "Gleichgewichtsfeuchte Ist [%]", "EMC actual [%]", 10, unchecked((int)0xFF1E90FF)),
			(57, "Heizventil [%]", "Heating valve [%]", 1, unchecked((int)0xFF800080)),
			(58, "Lüfter [%]", "Fans [%]", 1, unchecked((int)0xFF808000)),
			(59, "Klappen [%]", "Flaps [%]", 1, unchecked((int)0xFF008080)),
			(60, "Temperatur Regelwert [°C]", "Temperature control value [°C]", 10, unchecked((int)0xFFDC143C)),
			(61, "Gleichgewichtsfeuchte Regelwert [%]", "EMC control value [%]", 10, unchecked((int)0xFF4169E1)),
		};

		/// <summary>First trend id of the measuring points (MP 1 = this id, MP 2 = this id + 1, ... up to 10 points).</summary>
		public const int FirstMpTrendId = 24;

		/// <summary>A stable id made from a name, so ids stay the same from run to run.</summary>
		public static Guid MakeId(string seed)
		{
			using (var md5 = MD5.Create())
				return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(seed)));
		}

		/// <summary>The plant as it starts: two blocks, five kilns, their dryings, alarms and log books.</summary>
		public static Plant CreateDefault()
		{
			var plant = new Plant();
			DateTime now = DateTime.Now;
			var spruce = new DryingProgram { Name = "Fichte 45 mm", Hours = new double[] { 8, 60, 10, 6 }, Phases = new[] { new[] { "Anwärmen", "Heating up" }, new[] { "Trocknen", "Drying" }, new[] { "Konditionieren", "Conditioning" }, new[] { "Abkühlen", "Cooling" } } };
			var pine = new DryingProgram { Name = "Kiefer 32 mm", Hours = new double[] { 6, 48, 8, 4 }, Phases = spruce.Phases };
			var beech = new DryingProgram { Name = "Buche 27 mm", Hours = new double[] { 12, 24, 120, 12, 8 }, Phases = new[] { new[] { "Anwärmen", "Heating up" }, new[] { "Dämpfen", "Steaming" }, new[] { "Trocknen", "Drying" }, new[] { "Konditionieren", "Conditioning" }, new[] { "Abkühlen", "Cooling" } } };
			plant.Blocks.Add((MakeId("block 1"), "Block 1"));
			plant.Blocks.Add((MakeId("block 2"), "Block 2"));
			int processNumber = 1040;
			Kiln kiln(int block, string name, KilnState state, DryingProgram program, int phase, double hoursAgo, double[] mps, double tempNom, double emcNom)
			{
				var k = new Kiln
				{
					Id = MakeId("kiln " + name), BlockId = plant.Blocks[block].Id, Name = name, State = state, Program = program, Phase = phase,
					StartedAt = now.AddHours(-hoursAgo), MPs = mps, TempNom = tempNom, TempAct1 = tempNom - 0.8, TempAct2 = tempNom - 2.1,
					EmcNom = emcNom, EmcAct1 = emcNom + 0.4, EmcAct2 = emcNom + 0.9, EntrySide = 1 + plant.Kilns.Count % 2, FlowTemperature = 92.5,
					NominalFinalMoisture = 12, Heating = 64, Fan = 80, FanDirection = 1, Flap = 35, ElectricPower = 18.5, ThermicPower = 240
				};
				k.Drying = new Drying
				{
					Id = MakeId("drying " + name), KilnId = k.Id, Description = program.Name, Program = program.Name, Customer = "Holzbau Nord",
					Order = "A-" + (4711 + plant.Kilns.Count), Charge = "C" + (301 + plant.Kilns.Count), Dimension = "45 x 145", WoodKind = program.Name.Split(' ')[0],
					WoodThickness = 45, Volume = 62.5f, FinalMoisture = 12, ProcessNumber = processNumber++
				};
				plant.Kilns.Add(k);
				return k;
			}
			var tk1 = kiln(0, "TK 01", KilnState.StartedNew, spruce, 1, 30.5, new[] { 38.2, 35.1, 33.9, 31.4, 30.2, 28.8, 27.5, 25.9 }, 62, 9.5);
			tk1.HasGateLift = true;
			tk1.Assistant.Enabled = true;
			tk1.WoodTemps = new[] { 55.4, 56.1, 54.8 };
			var tk2 = kiln(0, "TK 02", KilnState.FunctionTest, pine, 0, 2, new[] { 48.0, 46.5, 44.2, 41.8 }, 40, 14);
			tk2.Heating = tk2.Fan = tk2.Flap = 0;
			kiln(0, "TK 03", KilnState.StoppedBreak, beech, 2, 80, new[] { 29.5, 27.8, 26.4, 25.0, 22.7, 21.3 }, 55, 8).HasGateLift = true;
			var tk4 = kiln(1, "TK 04", KilnState.StartedContinue, spruce, 2, 71, new[] { 16.8, 15.2, 14.4, 13.1, 12.6 }, 70, 7.2);
			tk4.WoodTemps = new[] { 66.0, 64.2 };
			var tk5 = kiln(1, "TK 05", KilnState.StoppedFinish, pine, 3, 70, new double[0], 20, 12);
			tk5.Drying = null;
			tk5.Heating = tk5.Fan = tk5.Flap = 0;
			tk5.ElectricPower = tk5.ThermicPower = 0;

			plant.PlannedDryings.Add(new Drying { Id = MakeId("planned 1"), KilnId = tk5.Id, Description = "Auftrag Sägewerk Süd", Program = beech.Name, Customer = "Sägewerk Süd", Order = "A-4802", Charge = "C412", Dimension = "27 x 120", WoodKind = "Buche", WoodThickness = 27, Volume = 48, FinalMoisture = 10, Notes = "Dämpfen", ProcessNumber = processNumber++ });
			plant.PlannedDryings.Add(new Drying { Id = MakeId("planned 2"), KilnId = tk5.Id, Description = "Lager", Program = spruce.Name, Customer = "Holzbau Nord", Order = "A-4810", Charge = "C415", Dimension = "45 x 195", WoodKind = "Fichte", WoodThickness = 45, Volume = 70, FinalMoisture = 15, ProcessNumber = processNumber++ });
			plant.PlannedDryings.Add(new Drying { Id = MakeId("planned 3"), KilnId = plant.Kilns[2].Id, Description = "Nachtrocknung", Program = pine.Name, Customer = "Holzbau Nord", Order = "A-4811", Charge = "C416", Dimension = "32 x 100", WoodKind = "Kiefer", WoodThickness = 32, Volume = 40, FinalMoisture = 12, ProcessNumber = processNumber++ });

			plant.UserGroups.Add((MakeId("group operators"), "Bediener"));
			plant.UserGroups.Add((MakeId("group service"), "Service"));

			plant.LogBookTypes.Add(new LogBookTypeDef
			{
				Id = MakeId("type task"), LanguageId = new Guid("a4e6a709-3688-435d-bb13-5a060d29f368"), Name = new[] { "Aufgabe", "Task" },
				States = new[]
				{
					(MakeId("state task new"), new Guid("f061f934-390b-437f-b67a-9a0a261b67b6"), new[] { "neu", "new" }, false),
					(MakeId("state task busy"), new Guid("b0cf6ad4-6a53-4480-83f6-bc5bc222c4fc"), new[] { "in Bearbeitung", "in progress" }, false),
					(MakeId("state task done"), new Guid("4f591fbd-7400-4b13-9643-afc9b91a10a4"), new[] { "erledigt", "done" }, true)
				}
			});
			plant.LogBookTypes.Add(new LogBookTypeDef
			{
				Id = MakeId("type info"), LanguageId = new Guid("3f343a2f-4e8a-4086-980e-4b3f0c1962fa"), Name = new[] { "Information", "Information" },
				States = new[]
				{
					(MakeId("state info new"), new Guid("2166bbf6-257b-4a0a-90c5-f9a48a7c5c65"), new[] { "neu", "new" }, false),
					(MakeId("state info read"), new Guid("66341d85-532d-4d3f-bf3b-a330830cfaaf"), new[] { "gelesen", "read" }, true)
				}
			});
			tk1.LogBook.Add(new LogBookEntry { Id = MakeId("entry 1"), Number = 1, Priority = 2, TypeId = plant.LogBookTypes[0].Id, StateId = plant.LogBookTypes[0].States[0].Id, ShortText = "Fühler MP 3 prüfen", Text = "MP 3 zeigt Sprünge.", ChangedBy = "service", Changed = now.AddHours(-5) });
			tk4.LogBook.Add(new LogBookEntry { Id = MakeId("entry 2"), Number = 1, Priority = 1, TypeId = plant.LogBookTypes[1].Id, StateId = plant.LogBookTypes[1].States[0].Id, ShortText = "Charge für Kunde Nord", Text = "Nach Ende sofort entladen.", ChangedBy = "service", Changed = now.AddDays(-1) });

			plant.AddAlarm(tk1, "Temperatur Ist 1 zu niedrig", "Klima", 8, AlarmState.Upcoming, now.AddMinutes(-42));
			plant.AddAlarm(plant.Kilns[2], "Lüfter 2 Motorschutz", "Lüfter", 1, AlarmState.Upcoming, now.AddHours(-3));
			plant.AddAlarm(tk4, "Holzfeuchte MP 5 unplausibel", "Holzfeuchte", 4, AlarmState.UpcomingAcknowledged, now.AddHours(-20)).AcknowledgedBy = "service";
			plant.AddAlarm(null, "Verbindung zur SPS 2 unterbrochen", "System", 1, AlarmState.Cleared, now.AddHours(-6)).Deactivated = now.AddHours(-5.5);
			return plant;
		}

		/// <summary>Raises an alarm of a kiln (or of the plant when kiln is null).</summary>
		public Alarm AddAlarm(Kiln kiln, string text, string category, int kind, AlarmState state, DateTime activated)
		{
			string group = kiln == null ? "Anlage" : BlockName(kiln) + " " + kiln.Name;
			var alarm = new Alarm
			{
				Id = Guid.NewGuid(), KilnId = kiln?.Id ?? Guid.Empty, Text = text, TextId = MakeId("text " + text),
				Category = category, CategoryId = MakeId("category " + category), Group = group, GroupId = MakeId("group " + group),
				Kind = kind, State = state, Activated = activated
			};
			if (state == AlarmState.UpcomingAcknowledged)
				alarm.Acknowledged = activated.AddMinutes(10);
			Alarms.Add(alarm);
			return alarm;
		}

		public string BlockName(Kiln kiln) => Blocks.First(b => b.Id == kiln.BlockId).Name;

		/// <summary>Alarms that are still to be shown: all but the cleared and acknowledged ones.</summary>
		public IEnumerable<Alarm> CurrentAlarms => Alarms.Where(a => a.State != AlarmState.Inactive && a.State != AlarmState.AcknowledgedCleared);

		public static bool IsUnacknowledged(Alarm a) => a.State == AlarmState.Upcoming || a.State == AlarmState.Reactivated || a.State == AlarmState.Cleared;

		/// <summary>Acknowledges an alarm: an upcoming one stays upcoming, a cleared one goes away.</summary>
		public void Acknowledge(Alarm alarm, string user)
		{
			if (!IsUnacknowledged(alarm))
				return;
			alarm.State = alarm.State == AlarmState.Cleared ? AlarmState.AcknowledgedCleared : AlarmState.UpcomingAcknowledged;
			alarm.Acknowledged = DateTime.Now;
			alarm.AcknowledgedBy = user;
		}

		/// <summary>Carries out a state change of a kiln; a new drying may come from a planned one, a continuation may name its phase.</summary>
		public void ChangeState(Kiln kiln, StateChange change, Guid? dryingId, Guid? phaseId)
		{
			switch (change)
			{
				case StateChange.StartNew:
					Drying drying = dryingId == null ? null : PlannedDryings.FirstOrDefault(d => d.Id == dryingId);
					if (dryingId != null && drying == null)
						throw new ArgumentException($"Planned drying '{dryingId}' does not exist.");
					if (drying == null)
					{
						var last = kiln.Drying ?? new Drying { Program = kiln.Program.Name, Description = kiln.Program.Name };
						drying = new Drying { Id = Guid.NewGuid(), Program = last.Program, Description = last.Description, Customer = last.Customer, WoodKind = last.WoodKind, Dimension = last.Dimension, WoodThickness = last.WoodThickness, FinalMoisture = kiln.NominalFinalMoisture };
					}
					else
						PlannedDryings.Remove(drying);
					drying.KilnId = kiln.Id;
					drying.ProcessNumber = Kilns.Where(k => k.Drying != null).Select(k => k.Drying.ProcessNumber).Concat(PlannedDryings.Select(d => d.ProcessNumber)).DefaultIfEmpty(1000).Max() + 1;
					kiln.Drying = drying;
					kiln.Program = Programs.FirstOrDefault(p => p.Name == drying.Program) ?? kiln.Program;
					kiln.NominalFinalMoisture = drying.FinalMoisture;
					kiln.Phase = 0;
					kiln.StartedAt = DateTime.Now;
					kiln.State = KilnState.StartedNew;
					break;
				case StateChange.StartContinue:
				case StateChange.StartContinueAt:
					if (phaseId != null)
					{
						int phase = Enumerable.Range(0, kiln.Program.Phases.Length).Where(i => kiln.Program.PhaseId(i) == phaseId).DefaultIfEmpty(-1).First();
						if (phase < 0)
							throw new ArgumentException($"Phase '{phaseId}' is not a phase of program '{kiln.Program.Name}'.");
						kiln.Phase = phase;
					}
					kiln.State = KilnState.StartedContinue;
					break;
				case StateChange.StopBreak:
					kiln.State = KilnState.StoppedBreak;
					break;
				case StateChange.StopFinish:
					kiln.State = KilnState.StoppedFinish;
					kiln.Drying = null;
					break;
				case StateChange.FunctionTestStart:
					kiln.State = KilnState.FunctionTest;
					kiln.Heating = kiln.Fan = kiln.Flap = kiln.Hum1 = kiln.Hum2 = kiln.HumA = 0;
					kiln.AlarmLamp = kiln.StartLamp = kiln.SpecificAlarm = kiln.SteamBasin = kiln.HeatPump = false;
					break;
				case StateChange.FunctionTestStop:
					if (kiln.State != KilnState.FunctionTest)
						throw new ArgumentException($"Kiln '{kiln.Name}' is not in function test.");
					kiln.State = KilnState.StoppedBreak;
					break;
				default:
					kiln.State = (KilnState)Enum.Parse(typeof(KilnState), change.ToString());
					break;
			}
		}

		public IEnumerable<DryingProgram> Programs => Kilns.Select(k => k.Program).Distinct();

		/// <summary>Hours the current drying has run.</summary>
		public static double Elapsed(Kiln kiln) => (DateTime.Now - kiln.StartedAt).TotalHours;

		/// <summary>Hours left of a running drying: the rest of the current phase and the phases after it.</summary>
		public static double? Remaining(Kiln kiln)
		{
			if (!kiln.Running)
				return null;
			double total = kiln.Program.Hours.Take(kiln.Phase + 1).Sum();
			return Math.Max(0, total - Elapsed(kiln)) + kiln.Program.Hours.Skip(kiln.Phase + 1).Sum();
		}

		/// <summary>The measuring points, moistest first, as the app numbers them.</summary>
		public static double[] SortedMPs(Kiln kiln) => kiln.MPs.OrderByDescending(v => v).ToArray();

		/// <summary>Indices (into the sorted points) that a measuring point setting picks.</summary>
		public static List<int> Select(MpSetting setting, int[] custom, int count)
		{
			IEnumerable<int> all = Enumerable.Range(0, count);
			switch (setting)
			{
				case MpSetting.TheMoistestMp: return all.Take(1).ToList();
				case MpSetting.The2MoistestMps: return all.Take(2).ToList();
				case MpSetting.The3MoistestMps: return all.Take(3).ToList();
				case MpSetting.The4MoistestMps: return all.Take(4).ToList();
				case MpSetting.AllMpsWithoutMaxMin: return all.Skip(1).Take(count - 2).ToList();
				case MpSetting.AllMpsWithoutMax2Min: return all.Skip(1).Take(count - 3).ToList();
				case MpSetting.AllMpsWithout2Max2Min: return all.Skip(2).Take(count - 4).ToList();
				case MpSetting.AllMpsWithout2Min: return all.Take(count - 2).ToList();
				case MpSetting.Median2: return all.Skip((count - 1) / 2).Take(2 - count % 2).ToList();
				case MpSetting.Custom: return (custom ?? new int[0]).Where(i => i >= 0 && i < count).Distinct().ToList();
				default: return all.ToList();
			}
		}

		/// <summary>
		/// The values of the points that settings pick for EFK and TRF, leaving out points outside Min..Max;
		/// with nothing left the control value is null.
		/// </summary>
		public static (List<double> Efk, List<double> Trf) Pick(Kiln kiln, DryingAssistant settings)
		{
			double[] sorted = SortedMPs(kiln);
			Func<List<int>, List<double>> values = idx => idx.Select(i => sorted[i]).Where(v => v >= settings.Min && v <= settings.Max).ToList();
			return (values(Select(settings.EFKSetting, settings.EFKCustom, sorted.Length)), values(Select(settings.TRFSetting, settings.TRFCustom, sorted.Length)));
		}

		public static double? Average(List<double> values) => values.Count == 0 ? (double?)null : Math.Round(values.Average(), 1, MidpointRounding.AwayFromZero);

		/// <summary>Control values (TRF, EFK): from the assistant's points while it is on, else over all points in range.</summary>
		public static (double? Trf, double? Efk) ControlValues(Kiln kiln)
		{
			var settings = kiln.Assistant.Enabled ? kiln.Assistant : new DryingAssistant { EFKSetting = MpSetting.None, TRFSetting = MpSetting.None, Min = kiln.Assistant.Min, Max = kiln.Assistant.Max };
			var pick = Pick(kiln, settings);
			return (Average(pick.Trf), Average(pick.Efk));
		}

		/// <summary>Usage mark of a sorted point: "!" out of range, "*" EFK and TRF, "=" EFK, "+" TRF (only while the assistant is on).</summary>
		public static string Usage(Kiln kiln, int index)
		{
			double v = SortedMPs(kiln)[index];
			if (v < kiln.Assistant.Min || v > kiln.Assistant.Max)
				return "!";
			if (!kiln.Assistant.Enabled)
				return "";
			int count = kiln.MPs.Length;
			bool efk = Select(kiln.Assistant.EFKSetting, kiln.Assistant.EFKCustom, count).Contains(index);
			bool trf = Select(kiln.Assistant.TRFSetting, kiln.Assistant.TRFCustom, count).Contains(index);
			return efk && trf ? "*" : efk ? "=" : trf ? "+" : "";
		}

		/// <summary>
		/// Value of a trend at a time, times its divisor: the kiln's current reading, with the moisture higher the
		/// further back in the drying and the climate values swinging a little.
		/// </summary>
		public int TrendValue(Kiln kiln, int trendId, DateTime at)
		{
			double hoursBack = Math.Max(0, (DateTime.Now - at).TotalHours);
			double swing = Math.Sin(at.Ticks / (double)TimeSpan.TicksPerHour + kiln.Name.GetHashCode() % 7);
			double drying = kiln.Running ? hoursBack * 0.15 : 0;
			var control = ControlValues(kiln);
			double[] sorted = SortedMPs(kiln);
			double value;
			switch (trendId)
			{
				case 1: value = (control.Trf ?? 0) + drying; break;
				case 2: value = kiln.TempNom; break;
				case 3: case 60: value = kiln.TempAct1 + swing; break;
				case 4: value = kiln.TempAct2 + swing * 1.5; break;
				case 7: value = (control.Efk ?? 0) + drying; break;
				case 44: value = kiln.EmcNom; break;
				case 45: case 61: value = kiln.EmcAct1 + swing * 0.3; break;
				case 57: return (int)Math.Max(0, Math.Min(100, kiln.Heating + swing * 5));
				case 58: return kiln.Fan;
				case 59: return (int)Math.Max(0, Math.Min(100, kiln.Flap + swing * 3));
				default:
					int mp = trendId - FirstMpTrendId;
					value = mp >= 0 && mp < sorted.Length ? sorted[mp] + drying : 0;
					break;
			}
			return (int)Math.Round(value * TrendDivisor(trendId));
		}

		public int TrendDivisor(int trendId) => Trends.Where(t => t.Id == trendId).Select(t => t.Divisor).DefaultIfEmpty(10).First();

		/// <summary>Trend ids the kiln records: the plant's trends and one per measuring point.</summary>
		public IEnumerable<int> TrendIds(Kiln kiln) => Trends.Select(t => t.Id).Concat(Enumerable.Range(FirstMpTrendId, kiln.MPs.Length));
	}
}
