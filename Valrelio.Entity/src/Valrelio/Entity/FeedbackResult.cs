namespace Valrelio.Entity
{
    /// <summary>
    /// Questionnaire submission; every string defaults to an empty string, so an omitted field
    /// arrives as an empty string rather than null, and Source and Language default to 0.
    /// </summary>
    public class AddQuestionnaireDto
    {
        /// <summary>
        /// 0  Inquiry    1  Quote
        /// </summary>
        public int Source { get; set; } = 0;
        /// <summary>
        /// 0  en   1  zh-cn
        /// </summary>
        public int Language { get; set; } = 0;
        /// <summary>
        /// 姓名
        /// </summary>
        public string FullName { get; set; } = "";
        /// <summary>
        /// 公司
        /// </summary>
        public string Company { get; set; } = "";
        /// <summary>
        /// 电话
        /// </summary>
        public string PhoneNo { get; set; } = "";
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; } = "";
        /// <summary>
        /// 国家
        /// </summary>
        public string Nationality { get; set; } = "";
        /// <summary>
        /// 职务
        /// </summary>
        public string JobTitle { get; set; } = "";
        /// <summary>
        /// 网址
        /// </summary>
        public string Website { get; set; } = "";
        /// <summary>
        /// 您要找的型号什么时候下单购买 Q1
        /// </summary>
        public string SingleChoice1 { get; set; } = "";
        /// <summary>
        /// 您要找的型号什么时候下单购买 Q1 专项
        /// </summary>
        public string SingleChoice1Specify { get; set; } = "";
        /// <summary>
        /// 您在哪里找到的型号 Q2
        /// </summary>
        public string SingleChoice2 { get; set; } = "";
        /// <summary>
        /// 您在哪里找到的型号 Q2 专项
        /// </summary>
        public string SingleChoice2Specify { get; set; } = "";
        /// <summary>
        /// 运费参考吗 多选 Q3
        /// </summary>
        public string MultipleChoice { get; set; } = "";
        /// <summary>
        /// 运费参考吗 多选 Q3 专项
        /// </summary>
        public string MultipleChoiceSpecify { get; set; } = "";
        /// <summary>
        /// 邮箱和姓名在电子短信中是否正确 Q4
        /// </summary>
        public string QA1 { get; set; } = "";
        /// <summary>
        /// 您有任何意见或建议吗？或者您有什么想和我们分享的 Q5
        /// </summary>
        public string QA2 { get; set; } = "";
    }

    public class UpdateQuestionnaireDto
    {
        /// <summary>
        /// Key of the questionnaire row to change; the remaining members mirror AddQuestionnaireDto
        /// and keep the same empty-string and zero defaults.
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 0  Inquiry    1  Quote
        /// </summary>
        public int Source { get; set; } = 0;
        /// <summary>
        /// 0  en   1  zh-cn
        /// </summary>
        public int Language { get; set; } = 0;
        /// <summary>
        /// 姓名
        /// </summary>
        public string FullName { get; set; } = "";
        /// <summary>
        /// 公司
        /// </summary>
        public string Company { get; set; } = "";
        /// <summary>
        /// 电话
        /// </summary>
        public string PhoneNo { get; set; } = "";
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; } = "";
        /// <summary>
        /// 国家
        /// </summary>
        public string Nationality { get; set; } = "";
        /// <summary>
        /// 职务
        /// </summary>
        public string JobTitle { get; set; } = "";
        /// <summary>
        /// 网址
        /// </summary>
        public string Website { get; set; } = "";
        /// <summary>
        /// 您要找的型号什么时候下单购买
        /// </summary>
        public string SingleChoice1 { get; set; } = "";

        /// <summary>
        /// 您要找的型号什么时候下单购买 专项
        /// </summary>
        public string SingleChoice1Specify { get; set; } = "";
        /// <summary>
        /// 您在哪里找到的型号
        /// </summary>
        public string SingleChoice2 { get; set; } = "";

        /// <summary>
        /// 您在哪里找到的型号 专项
        /// </summary>
        public string SingleChoice2Specify { get; set; } = "";
        /// <summary>
        /// 运费参考吗
        /// </summary>
        public string MultipleChoice { get; set; } = "";

        /// <summary>
        /// 运费参考吗 专项
        /// </summary>
        public string MultipleChoiceSpecify { get; set; } = "";
        /// <summary>
        /// 邮箱和姓名在电子短信中是否正确
        /// </summary>
        public string QA1 { get; set; } = "";
        /// <summary>
        /// 您有任何意见或建议吗？或者您有什么想和我们分享的
        /// </summary>
        public string QA2 { get; set; } = "";
    }
}
