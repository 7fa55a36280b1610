/*
 * Captures one event questionnaire response: contact details, two single-choice answers and one
 * multiple-choice answer, each paired with a free-text specify field, and two open answers. Every
 * string defaults to empty and the numeric codes to zero, so no answer field is null on a fresh
 * instance.
 */
using System;

namespace Valrelio.Entity
{
    public class EventQuestionnaireViewModel
    {
        public int ID { get; set; }

        public int Source { get; set; } = 0;
        public int Language { get; set; } = 0;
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
        public string MultipleChoice { get; set; } = "";
        public string MultipleChoiceSpecify { get; set; } = "";
        public string QA1 { get; set; } = "";
        public string QA2 { get; set; } = "";
        /// <summary>
        /// Both timestamps are read separately from local time at construction, so they can differ
        /// by a few ticks.
        /// </summary>
        public DateTime CreateAt { get; set; } = DateTime.Now;
        public DateTime UpdateAt { get; set; } = DateTime.Now;





    }
}
