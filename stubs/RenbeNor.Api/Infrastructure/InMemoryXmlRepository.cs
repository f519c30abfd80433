// The backend's stand-in for RenbeNor: a data-protection key store that lives in memory only, so
// the stand-in writes no key files outside its folder.
using System.Xml.Linq;
using Microsoft.AspNetCore.DataProtection.Repositories;

namespace RenbeNor.Api.Infrastructure;

public sealed class InMemoryXmlRepository : IXmlRepository
{
    private readonly List<XElement> elements = new();

    public IReadOnlyCollection<XElement> GetAllElements()
    {
        lock (elements)
        {
            return elements.Select(e => new XElement(e)).ToList();
        }
    }

    public void StoreElement(XElement element, string friendlyName)
    {
        lock (elements)
        {
            elements.Add(new XElement(element));
        }
    }
}
