/*
 * Holds id and name pairs for selection lists. One variant uses int ids, and the other uses string
 * ids plus a Selected flag.
 */
namespace RenbeNor.Domain.Models.Technology

{
    public class SelectList

    {

        public int Id { get; set; }

        public string Name { get; set; }

    }

    public class SelectListManger
    {

        public string Id { get; set; }

        public string Name { get; set; }

        public bool Selected { get; set; }

    }

}
