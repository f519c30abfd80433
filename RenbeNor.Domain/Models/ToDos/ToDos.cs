using System;

using System.Collections.Generic;






namespace RenbeNor.Domain.Models.ToDos

{
    public class ToDosModel

    {

        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// This is nullable, so a to-do can have no date.
        /// </summary>
        public DateTime? DateTime { get; set; }

        public string To { get; set; }

        public string ApplicationUsersId { get; set; }

    }

    public class ToDosAdd

    {

        public string toDo { get; set; }

        public string assignedToId { get; set; }

        public bool isActive { get; set; }

        public int priority { get; set; }

    }

    public class ManagerAndTeamLeadTodoResponse

    {

        public string employeeId { get; set; }



        public string employeeName { get; set; }



        public string teamLeadId { get; set; }



        public string teamLeadName { get; set; }



        public string? OriginalToDo { get; set; }



        public string EditableToDoListName

        {

            get => toDoList?.Name ?? string.Empty;

            set

            {

                if (toDoList == null)

                {

                    toDoList = new ToDosModel();

                }

                toDoList.Name = value;

            }

        }



        public ToDosModel toDoList { get; set; } = new ToDosModel();

    }

    public class ToDosModelResponse

    {

        public string employeeId { get; set; }



        public string? employeeName { get; set; }



        public string? OriginalToDo { get; set; }



        public ToDosModel toDoList { get; set; }



        public string EditableToDoListName

        {

            get => toDoList?.Name ?? string.Empty;

            set

            {

                if (toDoList == null)

                {

                    toDoList = new ToDosModel();

                }

                toDoList.Name = value;

            }

        }

    }



    public class TeamLeadViewModel

    {

        public string TeamLeadId { get; set; }

        public string TeamLeadName { get; set; }

        public string EmployeeId { get; set; }



        public string OriginalToDo { get; set; }

        public ToDosModel ToDoList { get; set; } = new ToDosModel();

        public List<ManagerAndTeamLeadTodoResponse> Employees { get; set; } = new List<ManagerAndTeamLeadTodoResponse>();

    }

}
