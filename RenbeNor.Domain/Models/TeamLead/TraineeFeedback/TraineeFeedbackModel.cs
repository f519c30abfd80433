/*
 * Holds one monthly trainee assessment. Id and FeedBackId are separate integers, alongside the
 * month, mentor, skills, comments and a numeric performance score.
 */
using System;



namespace RenbeNor.Domain.Models.TeamLead.TraineeFeedback

{

    public class TraineeFeedbackModel

    {

        public int Id { get; set; }

        public int FeedBackId { get; set; }



        public string ApplicationUserId { get; set; }



        public DateTime AssessmentMonth { get; set; }



        public string MentorName { get; set; }



        public string SkillSet { get; set; }



        public string Comments { get; set; }



        public int Performance { get; set; }

    }



}
