// Stand-in for the city's citizen API server: the endpoints that the app calls, over requests kept
// in memory.
using RennoRen.Helpers;
using RennoRen.Model;

namespace CitizenApi;

public class CitizenApiServer
{
    /// <summary>
    /// Status of a request that nobody has looked at yet.
    /// </summary>
    public const string NewStatus = "در انتظار بررسی";

    public class Request
    {
        public Message Message { get; init; }
        public DateTime SubmitDate { get; init; }
        public string SubGroupTitle { get; init; }
        public string Status { get; set; }
        public List<Attchment> Attachments { get; } = new();
    }

    readonly List<Request> requests = new();
    long lastAttachmentId;

    /// <summary>
    /// The requests held, oldest first; a copy taken under the lock.
    /// </summary>
    public List<Request> Requests { get { lock (requests) return requests.ToList(); } }

    /// <summary>
    /// The app's base address for this server, once StartAsync has bound it.
    /// </summary>
    public string BaseAddress { get; private set; }

    WebApplication app;

    public static WebApplication Build(string[] args, CitizenApiServer server, bool logging)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (!logging)
            builder.Logging.ClearProviders();
        var app = builder.Build();
        app.MapPost("/api/message", server.Add);
        app.MapPost("/api/Attachments", server.Attach);
        app.MapGet("/api/message", server.Page);
        app.MapGet("/api/Tracking/{trackingId}/{compId}", server.Track);
        return app;
    }

    /// <summary>
    /// Starts a server in this process on a free loopback port.
    /// </summary>
    public static async Task<CitizenApiServer> StartAsync()
    {
        var server = new CitizenApiServer();
        server.app = Build([], server, logging: false);
        server.app.Urls.Add("http://127.0.0.1:0");
        await server.app.StartAsync();
        server.BaseAddress = server.app.Urls.First() + "/api";
        return server;
    }

    public Task StopAsync() => app.StopAsync();

    MessageResult Add(Message message)
    {
        lock (requests)
        {
            message.MessageId = requests.Count + 1;
            long code;
            do code = Random.Shared.Next(100000, 1000000);
            while (requests.Any(r => r.Message.TrackingId == code));
            message.TrackingId = code;
            requests.Add(new Request
            {
                Message = message,
                SubmitDate = DateTime.Now,
                SubGroupTitle = new Subjects().GetAll().Find(s => s.GroupId == message.GroupId)?.GroupTitle,
                Status = NewStatus,
            });
            return new MessageResult { MessageId = message.MessageId, TrackingId = message.TrackingId };
        }
    }

    IResult Attach(Attchment attchment)
    {
        lock (requests)
        {
            Request request = requests.Find(r => r.Message.MessageId == attchment.MessageId);
            if (request == null)
                return Results.NotFound();
            attchment.Id = ++lastAttachmentId;
            request.Attachments.Add(attchment);
            return Results.Ok(attchment.Id);
        }
    }

    /// <summary>
    /// StartIndex is a page number: page StartIndex of MaxIndexRow requests, newest first.
    /// </summary>
    List<SomeMessage> Page(int StartIndex, int MaxIndexRow, int CompID)
    {
        lock (requests)
        {
            return requests.Where(r => r.Message.CompId == CompID)
                .OrderByDescending(r => r.Message.MessageId)
                .Skip(StartIndex * MaxIndexRow)
                .Take(MaxIndexRow)
                .Select(r => new SomeMessage
                {
                    MessageId = r.Message.MessageId,
                    TrackingId = r.Message.TrackingId,
                    Note = r.Message.Note,
                    Address = r.Message.Address,
                    SubGroupTitle = r.SubGroupTitle,
                    StatusName = r.Status,
                    SubmitDate = r.SubmitDate,
                    HasAttach = (short)(r.Attachments.Count > 0 ? 1 : 0),
                    CitMobile = r.Message.Mobile,
                    CitTel = r.Message.Tel,
                })
                .ToList();
        }
    }

    /// <summary>
    /// An unknown code gives status 200 with a null body.
    /// </summary>
    IResult Track(string trackingId, int compId)
    {
        lock (requests)
        {
            Request r = requests.Find(r => r.Message.TrackingId.ToString() == trackingId && r.Message.CompId == compId);
            return Results.Json(r == null ? null : new Tracking
            {
                Id = r.Message.MessageId,
                Note = r.Message.Note,
                Address = r.Message.Address,
                SubmitDate = r.SubmitDate.ToPersinSmallDate(),
                Point = r.Message.Point,
                Response = r.Status,
                SubGroupTitle = r.SubGroupTitle,
            });
        }
    }
}
