/*
 * Handles event sign-ups and questionnaires. Each submission is validated, checked against an
 * existing matching record and inserted through DbContext; both kinds can be listed with optional
 * filters and paging. Missing or malformed input and duplicates are rejected by throwing Warning
 * with an English message, and success returns "ok". Stored questionnaires can also be edited by
 * their numeric ID.
 */
using Chloe.Extension;

using Valrelio.Entity;

using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;

using System;
using System.Threading.Tasks;

namespace Valrelio.Domain;

public class EventService : AppServiceBase<EventRegistration>, IEventService
{
    /// <summary>
    /// 活动报名
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    public async Task<string> Register(AddEventDto dto)
    {
        // Company and PhoneNo are not required for a registration.
        if (dto.FirstName.HasNoValue()) { throw new Warning("Please input your First name!"); }
        if (dto.LastName.HasNoValue()) { throw new Warning("Please input your Last name!"); }
        if (dto.Email.HasNoValue()) { throw new Warning("Please input your Email!"); }
        // The format check runs only after the presence check has passed.
        if (!dto.Email.IsEmail()) { throw new Warning("Please input the correct email!"); }
        if (dto.JobFunction.HasNoValue()) { throw new Warning("Please input your Job Function!"); }
        if (dto.JobTitle.HasNoValue()) { throw new Warning("Please input your Job Title!"); }
        if (dto.Industry.HasNoValue()) { throw new Warning("Please input your Industry!"); }

        // A registration counts as a duplicate when first name, last name and company all match;
        // email plays no part, so the same person with a new email is still rejected.
        var old = await DbContext.Query<EventRegistration>()
          .FirstOrDefaultAsync(f => f.FirstName == dto.FirstName && f.LastName == dto.LastName && f.Company == dto.Company);

        if (old != null)
        {
            throw new Warning("Already registered!");
        }

        // A missing Source is stored as its type's default value.
        var entity = new EventRegistration()
        {
            FirstName = dto.FirstName,
            Source = dto.Source.GetValueOrDefault(),
            LastName = dto.LastName,
            Company = dto.Company,
            PhoneNo = dto.PhoneNo,
            Email = dto.Email,
            JobFunction = dto.JobFunction,
            JobTitle = dto.JobTitle,
            Industry = dto.Industry,
            PlanDate = dto.PlanDate,
            Level = dto.Level
        };

        await DbContext.InsertAsync(entity);

        return "ok";
    }

    /// <summary>
    /// 活动报名列表，分页查询
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    public PageResult<EventRegisterViewModel> RegisterPageList(QueryEventDto dto)
    {
        // Each filled field adds an exact-equality condition; all conditions must hold together.
        var query = DbContext.Query<EventRegistration>();
        if (dto.Source.HasValue) { query = query.Where(w => w.Source == dto.Source.Value); }
        if (!string.IsNullOrEmpty(dto.FirstName)) { query = query.Where(w => w.FirstName == dto.FirstName); }
        if (!string.IsNullOrEmpty(dto.LastName)) { query = query.Where(w => w.LastName == dto.LastName); }
        if (!string.IsNullOrEmpty(dto.Company)) { query = query.Where(w => w.Company == dto.Company); }
        if (!string.IsNullOrEmpty(dto.PhoneNo)) { query = query.Where(w => w.PhoneNo == dto.PhoneNo); }
        if (!string.IsNullOrEmpty(dto.Email)) { query = query.Where(w => w.Email == dto.Email); }
        // StartTime and EndTime bound CreateAt inclusively at both ends.
        if (dto.StartTime.HasValue) { query = query.Where(w => w.CreateAt >= dto.StartTime.Value); }
        if (dto.EndTime.HasValue) { query = query.Where(w => w.CreateAt <= dto.EndTime.Value); }

        // Newest registrations come first, then the page requested by dto is mapped to view
        // models.
        return query.OrderByDesc(e => e.CreateAt).ToPageList(dto).MapTo<PageResult<EventRegisterViewModel>>();
    }

    /// <summary>
    /// 添加问卷
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    public async Task<string> AddQuestionnaire(AddQuestionnaireDto dto)
    {
        // A questionnaire requires company, full name, email and phone.
        if (string.IsNullOrEmpty(dto.Company)) { throw new Warning("Please input your company!"); }
        if (string.IsNullOrEmpty(dto.FullName)) { throw new Warning("Please input your full name!"); }
        if (string.IsNullOrEmpty(dto.Email)) { throw new Warning("Please input your email!"); }
        if (string.IsNullOrEmpty(dto.PhoneNo)) { throw new Warning("Please input your phone NO!"); }

        // A duplicate must match on all five of company, full name, language, email and phone; a
        // change in any one, such as language, allows a new record.
        var old = await DbContext.Query<EventQuestionnaire>()
            .FirstOrDefaultAsync(f => f.Company == dto.Company && f.FullName == dto.FullName && f.Language == dto.Language && f.Email == dto.Email && f.PhoneNo == dto.PhoneNo);

        if (old != null)
        {
            throw new Warning("Already registered!");
        }

        // Optional answers are stored as "" instead of null.
        var entity = new EventQuestionnaire()
        {
            Source = dto.Source,
            Language = dto.Language,
            FullName = dto.FullName,
            Company = dto.Company,
            PhoneNo = dto.PhoneNo,
            Email = dto.Email,
            Nationality = dto.Nationality ?? "",
            JobTitle = dto.JobTitle ?? "",
            Website = dto.Website ?? "",
            SingleChoice1 = dto.SingleChoice1 ?? "",
            SingleChoice1Specify = dto.SingleChoice1Specify ?? "",
            SingleChoice2 = dto.SingleChoice2 ?? "",
            SingleChoice2Specify = dto.SingleChoice2Specify ?? "",
            MultipleChoice = dto.MultipleChoice ?? "",
            MultipleChoiceSpecify = dto.MultipleChoiceSpecify ?? "",
            QA1 = dto.QA1 ?? "",
            QA2 = dto.QA2 ?? ""
        };

        await DbContext.InsertAsync(entity);

        return "ok";
    }

    /// <summary>
    /// 更新问卷
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    public async Task<string> UpdateQuestionnaire(UpdateQuestionnaireDto dto)
    {
        // IDs must be positive; zero or negative means no questionnaire was chosen.
        if(dto.ID <= 0) { throw new Warning("Please choose the questionnaire!"); }
        if (string.IsNullOrEmpty(dto.Company)) { throw new Warning("Please input your company!"); }
        if (string.IsNullOrEmpty(dto.FullName)) { throw new Warning("Please input your full name!"); }
        if (string.IsNullOrEmpty(dto.Email)) { throw new Warning("Please input your email!"); }
        if (string.IsNullOrEmpty(dto.PhoneNo)) { throw new Warning("Please input your phone NO!"); }

        // Loads the record by ID or throws when it does not exist.
        var old = await DbContext.Query<EventQuestionnaire>()
            .FirstOrDefaultAsync(f => f.ID == dto.ID)
            ?? throw new Warning("Questionnaire not found!");

        old.Source = dto.Source;
        old.Language = dto.Language;
        old.FullName = dto.FullName;
        old.Company = dto.Company;
        old.PhoneNo = dto.PhoneNo;
        old.Email = dto.Email;
        // Unlike insert, only the three Specify fields get "" for null; the other optional fields
        // take the submitted value as is.
        old.Nationality = dto.Nationality;
        old.JobTitle = dto.JobTitle;
        old.Website = dto.Website;
        old.SingleChoice1 = dto.SingleChoice1;
        old.SingleChoice1Specify = dto.SingleChoice1Specify ?? "";
        old.SingleChoice2 = dto.SingleChoice2;
        old.SingleChoice2Specify = dto.SingleChoice2Specify ?? "";
        old.MultipleChoice = dto.MultipleChoice;
        old.MultipleChoiceSpecify = dto.MultipleChoiceSpecify ?? "";
        old.QA1 = dto.QA1;
        old.QA2 = dto.QA2;
        // UpdateAt records the time of the edit.
        old.UpdateAt = DateTime.Now;
        await DbContext.UpdateAsync(old);
        return "ok";
    }

    /// <summary>
    /// 问卷列表，分页查询
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    public PageResult<EventQuestionnaireViewModel> QuestionnairePageList(QueryQuestionnaireDto dto)
    {
        var query = DbContext.Query<EventQuestionnaire>();
        if (dto.Source.HasValue) { query = query.Where(w => w.Source == dto.Source.Value); }
        // Language is compared as a nullable value, applied only when the filter is set.
        if (dto.Language.HasValue) { query = query.Where(w => w.Language == dto.Language); }
        if (!string.IsNullOrEmpty(dto.FullName)) { query = query.Where(w => w.FullName == dto.FullName); }
        if (!string.IsNullOrEmpty(dto.Company)) { query = query.Where(w => w.Company == dto.Company); }
        if (!string.IsNullOrEmpty(dto.PhoneNo)) { query = query.Where(w => w.PhoneNo == dto.PhoneNo); }
        if (!string.IsNullOrEmpty(dto.Email)) { query = query.Where(w => w.Email == dto.Email); }
        if (!string.IsNullOrEmpty(dto.Nationality)) { query = query.Where(w => w.Nationality == dto.Nationality); }
        if (!string.IsNullOrEmpty(dto.JobTitle)) { query = query.Where(w => w.JobTitle == dto.JobTitle); }
        if (!string.IsNullOrEmpty(dto.Website)) { query = query.Where(w => w.Website == dto.Website); }
        if (dto.StartTime.HasValue) { query = query.Where(w => w.CreateAt >= dto.StartTime.Value); }
        if (dto.EndTime.HasValue) { query = query.Where(w => w.CreateAt <= dto.EndTime.Value); }

        // No ordering is applied before paging, unlike the registration list.
        return query.ToPageList(dto).MapTo<PageResult<EventQuestionnaireViewModel>>();
    }
}
