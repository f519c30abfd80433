/*
 * Holds the feedback forms for trainees and on-roll staff, plus a trainee row with a list of month
 * strings. Only TraineeFeedback carries DataAnnotations rules, so a validator finds nothing to
 * check on OnRollFeedback.
 */
using System;

using System.Collections.Generic;




using System.ComponentModel.DataAnnotations;



namespace RenbeNor.Domain.Models.Trainee

{
    public class TraineeFeedback

    {

        public int FeedBackId { get; set; }



        public string ApplicationUserId { get; set; }



        [Required(ErrorMessage = "Assessment Month is Required")]

        public DateTime AssessmentMonth { get; set; }



        [Required(ErrorMessage = "Mentor Name is Required")]

        public string MentorName { get; set; }



        [Required(ErrorMessage = "Skill Set is Required")]

        public string SkillSet { get; set; }



        [Required(ErrorMessage = "Comments is Required")]

        public string Comments { get; set; }



        /// <summary>
        /// Required alone passes for the default value 0. The Range starting at 1 is what rejects
        /// an unselected level, and negative values fail as well.
        /// </summary>
        [Required(ErrorMessage = "Please select a performance level")]

        [Range(1, int.MaxValue, ErrorMessage = "Please select a performance level")]

        public int Performance { get; set; }

    }

    public class OnRollFeedback

    {

        public int feedBackId { get; set; }



        public string? applicationUserId { get; set; }



        public DateTime assessmentMonth { get; set; }



        public string mentorName { get; set; }



        public bool startSalary { get; set; }



        public string comments { get; set; }



        public string? skillSet { get; set; }



        public string? strength { get; set; }



        public string? weakness { get; set; }

    }

    public class Trainee

    {

        public string EmployeeID { get; set; }

        public string EmployeeName { get; set; }   

        /// <summary>
        /// Months are plain strings, so their format is whatever the producer writes.
        /// </summary>
        public List<string> Months { get; set; }

    }

    


}
