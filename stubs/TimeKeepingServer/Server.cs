// Replacement of the product's time-keeping and proposals servers, for local runs: the routes the app
// calls, under /api/, with the state kept in memory, the users loaded from seed.json beside it and the
// uploaded photos saved to a folder (--files DIR, default server-files/ in the current folder).
using System.Text.Json;
using Proposals.ModelsAndDTOs.DTOs;
using Proposals.ModelsAndDTOs.Models;
using TimeKeeping.ModelsAndDTOs.DTOs;
using TimeKeeping.ModelsAndDTOs.Models.UserModels;
using ProposalFileUploadResult = Proposals.ModelsAndDTOs.Models.FileUploadResult;
using TrustedDeviceDTO = TimeKeeping.ModelsAndDTOs.DTOs.TrustedDeviceDTO;
using FilePathRequestModel = TimeKeeping.ModelsAndDTOs.Models.FilePathRequestModel;

namespace TimeKeepingServer
{
    /// <summary>
    /// What seed.json holds: one company, its trusted devices, users, notifications and proposal
    /// statuses.
    /// </summary>
    public class Seed
    {
        public int CompanyId { get; set; }
        public List<TrustedDeviceDTO> Devices { get; set; }
        public List<UserWithNextPossibleStatesDTO> Users { get; set; }
        public List<NotificationDTO> Notifications { get; set; }
        public List<ProposalStatusDTO> ProposalStatuses { get; set; }
    }

    public static class Server
    {
        // User states: 1 shift started, 2 break started, 3 break ended, 4 shift ended.
        private static readonly Dictionary<int, int[]> NextStates = new Dictionary<int, int[]>
        {
            [1] = new[] { 2, 4 },
            [2] = new[] { 3 },
            [3] = new[] { 2, 4 },
            [4] = new[] { 1 }
        };

        private static readonly string[] StateNames = { null, "Shift started", "Break started", "Break ended", "Shift ended" };

        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.ClearProviders();
            var app = builder.Build();
            var state = new State(Path.Combine(AppContext.BaseDirectory, "seed.json"),
                Path.GetFullPath(app.Configuration["files"] ?? "server-files"));
            app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("Server listening on " + string.Join(", ", app.Urls)));

            var api = app.MapGroup("/api");

            api.MapGet("trustedDevice/{deviceId:int}/{companyId:int}/logoLocation", (int deviceId, int companyId) =>
            {
                lock (state)
                {
                    var device = state.Seed.Devices.FirstOrDefault(d => d.Id == deviceId && d.CompanyId == companyId);
                    if (device == null)
                    {
                        return state.Refuse(404, $"GET logoLocation: there is no trusted device {deviceId} in company {companyId}");
                    }
                    Log($"GET logoLocation: device {deviceId} -> {device.LogoLocation}");
                    return Results.Json(device.LogoLocation);
                }
            });

            api.MapPost("file/download", (FilePathRequestModel request) =>
            {
                lock (state)
                {
                    if (request?.FilePath == null || !state.Files.TryGetValue(request.FilePath, out var path))
                    {
                        return state.Refuse(404, $"POST file/download: there is no file {request?.FilePath}");
                    }
                    var bytes = File.ReadAllBytes(path);
                    Log($"POST file/download: {request.FilePath} ({bytes.Length} bytes)");
                    return Results.File(bytes, "application/octet-stream");
                }
            });

            api.MapGet("user/{code}/{companyId:int}/information", (string code, int companyId) =>
            {
                lock (state)
                {
                    var user = state.FindUser(code, companyId);
                    if (user == null)
                    {
                        return state.UnknownUser("GET information", code);
                    }
                    var unread = state.UnreadNotifications(user);
                    user.HasNotifications = unread.Count > 0;
                    user.NotificationIds = string.Join(",", unread.Select(n => n.Id));
                    user.UserStatus = Status(user.UserStatusId);
                    user.NextPossibleStatuses = NextStates[user.UserStatusId].Select(Status).ToList();
                    Log($"GET information: user {code} is in state {user.UserStatusId}, shift {user.ShiftId}, active {user.IsActive}");
                    return Results.Json(user);
                }
            });

            api.MapGet("notifications/{code}/{companyId:int}", (string code, int companyId) =>
            {
                lock (state)
                {
                    var user = state.FindUser(code, companyId);
                    if (user == null)
                    {
                        return state.UnknownUser("GET notifications", code);
                    }
                    var unread = state.UnreadNotifications(user);
                    unread.ForEach(n => state.ReadNotifications.Add((user.UserAuthorizationCode, n.Id)));
                    Log($"GET notifications: user {code} read {unread.Count} notification(s)");
                    return Results.Json(unread);
                }
            });

            api.MapPut("user/{code}/{companyId:int}/setExplanationForNotClosingShift", (string code, int companyId, ExplanationForNotClosingShiftRequestModel request) =>
            {
                lock (state)
                {
                    var user = state.FindUser(code, companyId);
                    if (user == null)
                    {
                        return state.UnknownUser("PUT setExplanationForNotClosingShift", code);
                    }
                    if (!state.Shifts.TryGetValue(request.ShiftId, out var shift) || shift.UserAuthorizationCode != user.UserAuthorizationCode)
                    {
                        return state.Refuse(400, $"PUT setExplanationForNotClosingShift: shift {request.ShiftId} is not a shift of user {code}");
                    }
                    shift.ReasonForNotClosingShift = request.ExplanationForNotClosingShift;
                    user.MustProvideExplanationForNotClosingShift = false;
                    Log($"PUT setExplanationForNotClosingShift: user {code}, shift {shift.Id}: \"{shift.ReasonForNotClosingShift}\"");
                    return Results.Ok();
                }
            });

            api.MapPost("user/{code}/{companyId:int}/{zoneId:int}/{isDoubleShift:bool}/startShift", async (string code, int companyId, int zoneId, bool isDoubleShift, HttpRequest request) =>
            {
                var photo = await ReadFile(request);
                lock (state)
                {
                    var user = state.FindUser(code, companyId);
                    var refusal = user == null ? state.UnknownUser("POST startShift", code) : state.CheckChange("POST startShift", user, 1, photo);
                    if (refusal != null)
                    {
                        return refusal;
                    }
                    var shift = new FullShiftDetailsDTO
                    {
                        Id = state.Shifts.Keys.DefaultIfEmpty(0).Max() + 1,
                        UserAuthorizationCode = user.UserAuthorizationCode,
                        IsDoubleShift = isDoubleShift,
                        StartDate = DateTime.Now,
                        AssociatedUserActivities = new List<UserActivityDTO>()
                    };
                    state.Shifts[shift.Id] = shift;
                    user.ShiftId = shift.Id;
                    return state.ChangeState("POST startShift", user, shift, 1, zoneId, photo.Bytes);
                }
            });

            api.MapPost("user/{code}/{companyId:int}/{zoneId:int}/{shiftId:long}/{statusId:int}", async (string code, int companyId, int zoneId, long shiftId, int statusId, HttpRequest request) =>
            {
                var photo = await ReadFile(request);
                lock (state)
                {
                    var user = state.FindUser(code, companyId);
                    if (user == null)
                    {
                        return state.UnknownUser("POST status", code);
                    }
                    if (shiftId != user.ShiftId || !state.Shifts.TryGetValue(shiftId, out var shift) || shift.EndDate != default)
                    {
                        return state.Refuse(400, $"POST status: shift {shiftId} is not the current shift of user {code}");
                    }
                    var refusal = statusId < 2 || statusId > 4
                        ? state.Refuse(400, $"POST status: state {statusId} cannot be set on a shift")
                        : state.CheckChange("POST status", user, statusId, photo);
                    if (refusal != null)
                    {
                        return refusal;
                    }
                    if (statusId == 4)
                    {
                        shift.EndDate = DateTime.Now;
                    }
                    return state.ChangeState("POST status", user, shift, statusId, zoneId, photo.Bytes);
                }
            });

            api.MapPost("file/upload", async (HttpRequest request) =>
            {
                var photo = await ReadFile(request);
                lock (state)
                {
                    if (photo.Bytes == null)
                    {
                        return state.Refuse(400, "POST file/upload: the request has no file named File");
                    }
                    var location = state.SaveFile("proposals", photo.Bytes);
                    Log($"POST file/upload: {photo.Name} saved as {location}");
                    return Results.Json(new ProposalFileUploadResult { FileName = photo.Name, MimeType = "image/jpeg", FileLocation = location });
                }
            });

            api.MapPost("proposal/add", (ProposalRequestModel request) =>
            {
                lock (state)
                {
                    var status = state.Seed.ProposalStatuses.FirstOrDefault(s => s.Id == request.StatusId);
                    if (status == null)
                    {
                        return state.Refuse(400, $"POST proposal/add: unknown proposal status id {request.StatusId}");
                    }
                    var proposal = new ProposalDTO
                    {
                        Id = state.Proposals.Count + 1,
                        CurrentSituation = request.CurrentSituation,
                        Content = request.Content,
                        ProposalUrl = request.ProposalUrl,
                        ImagePath = request.ImagePath,
                        UserAuthorizationCode = request.UserAuthorizationCode,
                        Comments = new List<CommentDTO>(),
                        CreateDate = request.CreateDate,
                        DelayDate = request.DelayDate == default ? (DateTime?)null : request.DelayDate,
                        StatusId = status.Id,
                        Status = status,
                        CompanyId = request.CompanyId
                    };
                    state.Proposals.Add(proposal);
                    Log($"POST proposal/add: proposal {proposal.Id} of user {proposal.UserAuthorizationCode}, status {status.Name}, link {proposal.ProposalUrl}, image {proposal.ImagePath}");
                    return Results.Json(proposal);
                }
            });

            api.MapPost("proposal/byAuthorizationCode", (RequestModelForGetProposalsByAuthCodeDTO request) =>
            {
                lock (state)
                {
                    var proposals = state.Proposals.Where(p => p.UserAuthorizationCode == request.UserAuthorizationCode && p.CompanyId == request.CompanyId).ToList();
                    Log($"POST proposal/byAuthorizationCode: user {request.UserAuthorizationCode} has {proposals.Count} proposal(s)");
                    return Results.Json(proposals);
                }
            });

            return app;
        }

        private static UserStatusWithoutNextStatesDTO Status(int id)
        {
            return new UserStatusWithoutNextStatesDTO { Id = id, Description = StateNames[id], IsStartShift = id == 1 };
        }

        private static void Log(string line)
        {
            Console.WriteLine(line);
        }

        private static async Task<(string Name, byte[] Bytes)> ReadFile(HttpRequest request)
        {
            var file = request.HasFormContentType ? (await request.ReadFormAsync()).Files["File"] : null;
            if (file == null)
            {
                return (null, null);
            }
            using (var memoryStream = new MemoryStream())
            {
                await file.CopyToAsync(memoryStream);
                return (file.FileName, memoryStream.ToArray());
            }
        }

        /// <summary>
        /// The server's memory: the seed, the shifts, the proposals and the files it can hand back.
        /// </summary>
        private class State
        {
            public readonly Seed Seed;
            public readonly Dictionary<long, FullShiftDetailsDTO> Shifts = new Dictionary<long, FullShiftDetailsDTO>();
            public readonly List<ProposalDTO> Proposals = new List<ProposalDTO>();
            public readonly Dictionary<string, string> Files = new Dictionary<string, string>();
            public readonly HashSet<(long, int)> ReadNotifications = new HashSet<(long, int)>();
            private readonly string filesFolder;

            public State(string seedPath, string filesFolder)
            {
                this.filesFolder = filesFolder;
                Seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), new JsonSerializerOptions(JsonSerializerDefaults.Web));
                foreach (var device in Seed.Devices.Where(d => !string.IsNullOrEmpty(d.LogoLocation)))
                {
                    Files[device.LogoLocation] = Path.Combine(Path.GetDirectoryName(seedPath), device.LogoLocation);
                }
                foreach (var user in Seed.Users.Where(u => u.ShiftId != 0))
                {
                    Shifts[user.ShiftId] = new FullShiftDetailsDTO
                    {
                        Id = user.ShiftId,
                        UserAuthorizationCode = user.UserAuthorizationCode,
                        StartDate = DateTime.Today,
                        EndDate = user.UserStatusId == 4 ? DateTime.Today.AddHours(8) : default,
                        AssociatedUserActivities = new List<UserActivityDTO>()
                    };
                }
            }

            public UserWithNextPossibleStatesDTO FindUser(string code, int companyId)
            {
                return companyId != Seed.CompanyId ? null : Seed.Users.FirstOrDefault(u => u.UserAuthorizationCode.ToString() == code);
            }

            public List<NotificationDTO> UnreadNotifications(UserWithNextPossibleStatesDTO user)
            {
                return Seed.Notifications
                    .Where(n => n.DepartmentId == user.DepartmentId && n.CompanyId == Seed.CompanyId && !ReadNotifications.Contains((user.UserAuthorizationCode, n.Id)))
                    .ToList();
            }

            public IResult Refuse(int statusCode, string message)
            {
                Log(message);
                return Results.Text(message, statusCode: statusCode);
            }

            public IResult UnknownUser(string route, string code)
            {
                Log($"{route}: unknown user {code}");
                return Results.Text($"There is no known user with the user authorization code: {code}", statusCode: 400);
            }

            /// <summary>
            /// Null when the user may move to the new state with this photo, else the refusal.
            /// </summary>
            public IResult CheckChange(string route, UserWithNextPossibleStatesDTO user, int newState, (string Name, byte[] Bytes) photo)
            {
                if (!NextStates[user.UserStatusId].Contains(newState))
                {
                    return Refuse(400, $"{route}: user {user.UserAuthorizationCode} cannot go from state {user.UserStatusId} ({StateNames[user.UserStatusId]}) to state {newState}");
                }
                return photo.Bytes == null ? Refuse(400, $"{route}: the request has no photo named File") : null;
            }

            public IResult ChangeState(string route, UserWithNextPossibleStatesDTO user, FullShiftDetailsDTO shift, int newState, int zoneId, byte[] photo)
            {
                var location = SaveFile("snapshots", photo);
                shift.AssociatedUserActivities.Add(new UserActivityDTO
                {
                    Id = Shifts.Values.Sum(s => s.AssociatedUserActivities.Count) + 1,
                    UserAuthorizationCode = user.UserAuthorizationCode,
                    OccuranceDate = DateTime.Now,
                    Zone = new ZoneWihtoutCameraDetailsDTO { Id = zoneId },
                    UserStatus = Status(newState),
                    PathToSnapshotsFolder = Path.GetDirectoryName(location),
                    Snapshots = new List<string> { location },
                    ShiftId = shift.Id
                });
                Log($"{route}: user {user.UserAuthorizationCode}, shift {shift.Id}{(shift.IsDoubleShift ? " (double)" : "")}, state {user.UserStatusId} -> {newState}, photo saved as {location}");
                user.UserStatusId = newState;
                return Results.Ok();
            }

            public string SaveFile(string folder, byte[] bytes)
            {
                var location = folder + "/" + Guid.NewGuid().ToString("N") + ".jpg";
                var path = Path.Combine(filesFolder, location);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, bytes);
                Files[location] = path;
                return location;
            }
        }
    }
}
