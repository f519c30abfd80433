// The backend's stand-in for RenbeNor: the answer envelope every endpoint returns.
//
// The client (ApiService in RenbeNor.Infrastructure) parses each body with Newtonsoft
// into ResponseModel<T> { List<string> Message; T Model }, matching names case-insensitively, so
// every answer here is the JSON object { "message": [...], "model": ... }.
//
// How the client treats a non-2xx answer decides which status an error gets:
// - GetAsync ignores the body of a non-2xx answer and shows only "Error: <reason phrase>", so a
//   GET that fails for a business reason answers 200 with the message and a null model
//   (Answer.GetFail).
// - PostAsync, PutAsync, DeleteAsync and the form variants read the envelope's message from a
//   non-2xx body, so those answer 400/404/409 with the envelope (Answer.Fail).
// - 401 and 403 are turned into "Unauthorized" by every verb whatever the body says, so they are
//   kept for a missing/invalid token (401) and a role policy on the route (403); a wrong password
//   or a refusal decided inside a handler answers 400 with its message instead.
namespace RenbeNor.Api.Infrastructure;

public sealed record Envelope<T>(List<string> Message, T Model);

public static class Answer
{
    /// <summary>Success: 200 with the model and the messages (the UI shows them as toasts).</summary>
    public static IResult Ok<T>(T model, params string[] messages) =>
        Results.Json(new Envelope<T>(messages.ToList(), model));

    /// <summary>Failure of a POST/PUT/DELETE: the status with the messages and a null model.</summary>
    public static IResult Fail(int statusCode, params string[] messages) =>
        Results.Json(new Envelope<object>(messages.ToList(), null), statusCode: statusCode);

    /// <summary>Failure of a POST/PUT/DELETE with several messages (validation).</summary>
    public static IResult Fail(int statusCode, IEnumerable<string> messages) =>
        Results.Json(new Envelope<object>(messages.ToList(), null), statusCode: statusCode);

    /// <summary>
    /// Failure of a GET: 200 with the messages and a null model, since the client's GetAsync drops
    /// the body of a non-2xx answer.
    /// </summary>
    public static IResult GetFail(params string[] messages) =>
        Results.Json(new Envelope<object>(messages.ToList(), null));
}
