/*
 * Chloe mappings for two event forms. EventRegistration holds sign-ups with name, company and job
 * fields, and EventQuestionnaire holds survey answers in single-choice, multiple-choice and
 * free-text columns. Both use an int ID key with no AutoIncrement attribute, and both set CreateAt
 * to local time when the object is constructed.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "EventRegistration")]
    public class EventRegistration
    {
        /// <summary>
        /// 自动增长主键
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        public int Source { get; set; } = 0;
        /// <summary>
        /// Level is nullable but starts at 0, so it is null only when set so explicitly or read as
        /// null from the database.
        /// </summary>
        public int? Level { get; set; } = 0;
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string PhoneNo { get; set; }
        public string Email { get; set; }
        public string JobFunction { get; set; }
        public string JobTitle { get; set; }
        public string Industry { get; set; }
        public string PlanDate { get; set; }
        /// <summary>
        /// CreateAt uses DateTime.Now at construction, so it holds local server time, not UTC.
        /// </summary>
        public DateTime CreateAt { get; set; } = DateTime.Now;
    }


    [Table(Name = "EventQuestionnaire")]
    public class EventQuestionnaire
    {
        /// <summary>
        /// 自动增长主键
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        public int Source { get; set; } = 0;
        public int Language { get; set; } = 0;
        /// <summary>
        /// Every string in EventQuestionnaire starts empty, so new objects save empty values rather
        /// than null; in EventRegistration, all strings except Source-related ints start as null.
        /// </summary>
        public string FullName { get; set; } = "";
        public string Company { get; set; } = "";
        public string PhoneNo { get; set; } = "";
        public string Email { get; set; } = "";
        public string Nationality { get; set; } = "";
        public string JobTitle { get; set; } = "";
        public string Website { get; set; } = "";
        public string SingleChoice1 { get; set; } = "";
        public string SingleChoice1Specify { get; set; } = "";
        public string SingleChoice2 { get; set; } = "";
        public string SingleChoice2Specify { get; set; } = "";
        /// <summary>
        /// MultipleChoice is a single string, so several selections must be joined into it by the
        /// caller.
        /// </summary>
        public string MultipleChoice { get; set; } = "";
        public string MultipleChoiceSpecify { get; set; } = "";
        public string QA1 { get; set; } = "";
        public string QA2 { get; set; } = "";
        /// <summary>
        /// CreateAt and UpdateAt each read DateTime.Now when the object is built, so they can
        /// differ by a few ticks, and nothing here refreshes UpdateAt.
        /// </summary>
        public DateTime CreateAt { get; set; } = DateTime.Now;
        public DateTime UpdateAt { get; set; } = DateTime.Now;
    }
}
