/*
 * Holds the client list, the client being created, the client being edited and the department
 * choices for a client page.
 */
using System.Collections.Generic;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Domain.Models.Department;

namespace RenbeNor.Domain.ViewModels.Client
{
    public class ClientVM
    {
        /// <summary>
        /// Every property starts as an empty list or a new instance, so none of them is null after
        /// construction.
        /// </summary>
        public ClientVM()
        {
            Clients = new List<ClientModel>();
            CreateClient = new ClientModel();
            UpdateClient = new ClientModel();
            Departments = new List<DepartmentModel>();
        }

        public List<ClientModel> Clients { get; set; }
        public ClientModel CreateClient { get; set; }
        public ClientModel UpdateClient { get; set; }
        public List<DepartmentModel> Departments { get; set; }
    }
}
