// The backend's stand-in for RenbeNor: uploaded files (profile images ...) served back.
//
//   GET images/{name}  -> the bytes of a file kept in Store.Files (anonymous, like an image CDN),
//                         404 when unknown. A user's profileImage is such a name, so the pages can
//                         show http://127.0.0.1:5080/api/images/{profileImage} (FilesBaseUrl of the app).
//   GET images/Documents/{fileName} -> a project document under the FileName its record answers
//                         (the last one uploaded under that name), 404 when unknown.
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

public static class FileEndpoints
{
    public static RouteGroupBuilder MapFileEndpoints(this RouteGroupBuilder api)
    {
        api.MapGet("images/{name}", GetImage).WithTags("Files");
        api.MapGet("images/Documents/{fileName}", GetDocument).WithTags("Files");
        return api;
    }

    private static IResult GetImage(string name, Store store)
    {
        lock (store.Gate)
        {
            return store.Files.TryGetValue(name, out StoredFile file)
                ? Results.File(file.Content, file.ContentType)
                : Results.NotFound();
        }
    }

    private static IResult GetDocument(string fileName, Store store)
    {
        lock (store.Gate)
        {
            ProjectDocument doc = store.Data.ProjectDocuments.LastOrDefault(d => string.Equals(d.FileName, fileName, StringComparison.OrdinalIgnoreCase));
            return doc != null ? GetImage(doc.StoredName, store) : Results.NotFound();
        }
    }

    public static string ContentTypeFor(string extension, string sent)
    {
        switch (extension?.ToLowerInvariant())
        {
            case ".png": return "image/png";
            case ".jpg":
            case ".jpeg": return "image/jpeg";
            case ".gif": return "image/gif";
            case ".webp": return "image/webp";
            case ".svg": return "image/svg+xml";
            case ".pdf": return "application/pdf";
        }

        return string.IsNullOrEmpty(sent) ? "application/octet-stream" : sent;
    }
}
