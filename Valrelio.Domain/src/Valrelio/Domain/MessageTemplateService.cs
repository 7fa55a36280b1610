/*
 * Manages message templates: paged listing by template code, create-or-update saving, detail
 * lookup and deletion by ID. Saving first requires a code and a title. An ID whose ToGuid value is
 * not Guid.Empty selects the update path, and that path needs an existing row. Both paths reject a
 * code already held by a template whose OwnSite contains the given site. The DTO is then mapped
 * onto either a new entity with a fresh GUID or the tracked existing one, which is inserted or
 * updated.
 */
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Linq;

namespace Valrelio.Domain
{
    public class MessageTemplateService : AppServiceBase<MessageTemplate>, IMessageTemplateService
    {
        public CommonService _commonService { get; set; }
        public PageResult<MessageTemplate> GetMessageTemplateList(MessageTemplateQuery query)
        {
            var q = DbContext.Query<MessageTemplate>();
            if (!string.IsNullOrEmpty(query.TemplateCode))
            {
                // The emptiness check uses the untrimmed value but the match uses the trimmed one.
                // A whitespace-only code therefore still filters, with an empty term.
                q = q.Where(a => a.TemplateCode.Contains(query.TemplateCode.Trim()));
            }

            // The query object also carries the paging settings. The page is copied into a new
            // PageResult through MapTo.
            var listdata = q.ToPageList(query);
            var data = new PageResult<MessageTemplate>();
            listdata.MapTo(data);
            return data;
        }

        public string SaveMessageTemplate(Guid? templateID, MsgTemplateInputDto model)
        {
            if (model == null)
            {
                throw new Warning("未获取到需要保存的对象!");
            }
            if (string.IsNullOrEmpty(model.TemplateCode))
            {
                throw new Warning("请填写编码");
            }
            if (string.IsNullOrEmpty(model.TemplateTitle))
            {
                throw new Warning("请填写名称");
            }
            MessageTemplate query = null;
            SQLAction act = SQLAction.Insert;
            if (templateID.ToGuid() != Guid.Empty)
            {
                query = DbContext.Query<MessageTemplate>().FirstOrDefault(p => p.TemplateID == templateID);
                if (query == null)
                {
                    throw new Warning("未查询到当前记录");
                }
                // This check skips the record being saved, so re-saving a template under its
                // unchanged code does not count as a duplicate.
                if (DbContext.Query<MessageTemplate>().FirstOrDefault(a => a.TemplateID != templateID && a.TemplateCode == model.TemplateCode && a.OwnSite.Contains(model.OwnSite)) != null)
                {
                    throw new Warning("编码重复");
                }
                DbContext.TrackEntity(query);
                query.OwnSite = model.OwnSite;
                query.TemplateType = model.TemplateType;
                query.TemplateCode = model.TemplateCode;
                query.TemplateContent = model.TemplateContent;
                query.TemplateTitle = model.TemplateTitle;
                query.TemplateUrl = model.TemplateUrl;
                act = SQLAction.Update;
            }
            else
            {
                // The duplicate-code check on create considers every existing template. OwnSite is
                // matched by containment, not equality.
                if (DbContext.Query<MessageTemplate>().FirstOrDefault(a => a.TemplateCode == model.TemplateCode && a.OwnSite.Contains(model.OwnSite)) != null)
                {
                    throw new Warning("编码重复");
                }
                query = new MessageTemplate();
                query.TemplateID = Guid.NewGuid();
            }
            // On create, this mapping fills the new entity beyond its TemplateID. On update, it
            // runs after the explicit assignments above, so mapped DTO values are applied last.
            model.MapTo(query);
            // act becomes Update only in the edit branch, so it alone chooses between Insert and
            // Update.
            if (act == SQLAction.Insert)
            {
                DbContext.Insert(query);
            }
            else
            {
                DbContext.Update(query);
            }
            return "保存成功";
        }

        public MessageTemplate GetMessageTemplateDetail(Guid? templateID)
        {
            if (templateID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到模板ID");
            }
            // A well-formed ID with no matching row returns null rather than a warning.
            return DbContext.Query<MessageTemplate>().FirstOrDefault(a => a.TemplateID == templateID);
        }

        public string DelMessageTemplate(Guid? TemplateID)
        {
            if (TemplateID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到ID");
            }

            // The affected-row count is not checked, so an ID that matches nothing still reports
            // success.
            DbContext.Delete<MessageTemplate>(a => a.TemplateID == TemplateID);
            return "删除成功";
        }

    }
}
