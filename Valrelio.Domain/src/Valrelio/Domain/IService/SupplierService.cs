/*
 * Manages suppliers and their contacts through the inherited Chloe DbContext, covering create,
 * partial update, soft delete and lookup for each. Deletes never remove rows: they set State to
 * 已删除, and only the paged supplier list and GetSupplierContactsAsync filter on that state.
 * AddSupplierAsync needs the injected _sequenceService to build the supplier code. Creator fields
 * come from the inherited _CurrentUser. Validation failures throw Warning with a message instead
 * of returning an error value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Chloe;
using Valrelio.Entity;
using TALVARIO.DB;
using TALVARIO.Util;

namespace Valrelio.Domain.IService
{
    public class SupplierService : AppServiceBase, ISupplierService
    {
        /// <summary>
        /// Property-injected, so it must be set before AddSupplierAsync runs, since that is the
        /// only method here that uses it.
        /// </summary>
        public SequenceService _sequenceService { get; set; }

        #region 供应商

        /// <summary>
        /// 添加供应商
        /// </summary>
        public async Task<Guid?> AddSupplierAsync(AddSupplierDto dto)
        {
            if (dto.Name.IsEmpty())
                throw new Warning("供应商名称不能为空");

            // The name check compares the trimmed name against every stored supplier, including
            // ones in the 已删除 state, so a soft-deleted name cannot be reused.
            var suppiler = await DbContext.Query<Supplier>().FirstOrDefaultAsync(x => x.Name == dto.Name.Trim());
            if (suppiler != null)
                throw new Warning("供应商名称已存在");

            // Name and Country are stored trimmed but Address as given, and State falls back to 正常
            // when the caller leaves it null.
            Supplier supplier = new Supplier()
            {
                Id = Guid.NewGuid(),
                Name = dto.Name.Trim(),
                State = dto.State ?? (int)SupplierStateEnum.正常,
                Country = dto.Country.Trim(),
                Address = dto.Address,
                CreatorId = _CurrentUser.UserID,
                CreatorName = _CurrentUser.NickName,
                Code = (await _sequenceService.GetNextNumber(SequenceTypeEnum.供应商编码)).PrefixSerialNo($"SP{DateTime.Now.ToString("yyyyMMdd")}")
            };

            await DbContext.InsertAsync(supplier);

            return supplier.Id;
        }

        /// <summary>
        /// 修改供应商
        /// </summary>
        public async Task<string> UpdateSupplierAsync(UpdateSupplierDto dto)
        {
            if (dto.Id.IsEmpty())
                throw new Warning("供应商Id不能为空");

            var supplier = await DbContext.Query<Supplier>().Where(x => x.Id == dto.Id).FirstOrDefaultAsync();
            if (supplier == null)
                throw new Warning("供应商不存在");
            // Only non-empty inputs overwrite stored values, so a field cannot be cleared through
            // this method. The name is not rechecked for duplicates here, unlike in
            // AddSupplierAsync.
            if (!dto.Name.IsEmpty())
                supplier.Name = dto.Name.Trim();
            if (!dto.Country.IsEmpty())
                supplier.Country = dto.Country;
            if (!dto.Address.IsEmpty())
                supplier.Address = dto.Address;
            if (dto.State != null)
                supplier.State = dto.State.Value;
            supplier.UpdateTime = DateTime.Now;

            await DbContext.UpdateAsync(supplier);

            return supplier.Id.ToString();
        }

        /// <summary>
        /// 删除供应商
        /// </summary>
        /// <param name="supplierId"></param>
        public async Task<string> DelSupplierAsync(Guid? supplierId)
        {
            if (supplierId.IsEmpty())
                throw new Warning("供应商Id不能为空");
            // This is a soft delete: a single UPDATE on the matching row sets State to 已删除, and
            // the success text is returned without checking how many rows changed.
            await DbContext.UpdateAsync<Supplier>(x => x.Id == supplierId, x => new Supplier { State = (int)SupplierStateEnum.已删除 });
            return "删除成功";
        }

        /// <summary>
        /// 获取单个供应商信息
        /// </summary>
        public async Task<Supplier> GetSupplierByIdAsync(Guid? supplierId)
        {
            if (supplierId.IsEmpty())
                throw new Warning("供应商Id不能为空");
            // An unknown id yields a blank Supplier rather than null. Its contact list holds every
            // contact of that id, deleted ones included.
            var supplier = await DbContext.Query<Supplier>().Where(x => x.Id == supplierId).FirstOrDefaultAsync() ?? new Supplier();
            supplier.SupplierContacts = await DbContext.Query<SupplierContact>().Where(x => x.SupplierId == supplierId).ToListAsync();
            return supplier;
        }

        /// <summary>
        /// 查询分页
        /// </summary>
        /// <param name="dto"></param>
        public async Task<PageResult<Supplier>> GetSupplierPageAsync(GetSupplierPageDto dto)
        {
            var query = DbContext.Query<Supplier>().Where(x => x.State != (int)SupplierStateEnum.已删除);
            if (!dto.Name.IsEmpty())
                query = query.Where(x => x.Name.Contains(dto.Name.Trim()));
            if (!dto.Code.IsEmpty())
                query = query.Where(x => x.Code.Contains(dto.Code.Trim()));
            if (!dto.Address.IsEmpty())
                query = query.Where(x => x.Address.Contains(dto.Address));
            // Each contact filter narrows the result to suppliers owning at least one matching
            // contact. With several filters set the id sets intersect, so the matches may come
            // from different contacts of the same supplier.
            if (!dto.ContactName.IsEmpty())
            {
                var supplierIds = await DbContext.Query<SupplierContact>().Where(x => x.Name.Contains(dto.ContactName.Trim())).Select(x => x.SupplierId).ToListAsync();
                query = query.Where(x => supplierIds.Contains(x.Id));
            }
            if (!dto.Email.IsEmpty())
            {
                var supplierIds = await DbContext.Query<SupplierContact>().Where(x => x.Email.Contains(dto.Email.Trim())).Select(x => x.SupplierId).ToListAsync();
                query = query.Where(x => supplierIds.Contains(x.Id));
            }
            if (!dto.Telephone.IsEmpty())
            {
                var supplierIds = await DbContext.Query<SupplierContact>().Where(x => x.Telephone.Contains(dto.Telephone.Trim())).Select(x => x.SupplierId).ToListAsync();
                query = query.Where(x => supplierIds.Contains(x.Id));
            }

            // All matching rows are loaded, then paged in memory. For example, Page 2 with Size 10
            // skips 10 rows and takes rows 11 to 20, while RecordCount still reports the full
            // match count.
            var products = await query.OrderByDesc(x => x.CreateTime).ToListAsync();
            var result = products.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).ToList();
            if (result.Count > 0)
            {
                // Creator display names are filled only for the current page, as
                // UserName(NickName). Rows whose creator has no AdminUser keep their stored
                // CreatorName.
                var adminUser = await DbContext.Query<AdminUser>().ToListAsync();
                result.ForEach(x =>
                {
                    var u = adminUser.FirstOrDefault(u => u.UserID == x.CreatorId);
                    if (u != null)
                        x.CreatorName = $"{u.UserName}({u.NickName})";
                });
            }
            return new PageResult<Supplier>
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = products.Count,
                ResultList = result
            };
        }

        /// <summary>
        /// 获取供应商
        /// </summary>
        public async Task<List<Supplier>> GetSuppliersAsync(GetSupplierDto dto)
        {
            // With neither filter given, the method returns an empty list instead of every
            // supplier. No state filter is applied, so deleted suppliers can be returned.
            if (dto.Id.IsEmpty() && dto.Name.IsEmpty())
                return new List<Supplier>();
            var query = DbContext.Query<Supplier>();
            if (dto.Id.HasValue)
                query = query.Where(x => x.Id == dto.Id);
            if (!dto.Name.IsEmpty())
                query = query.Where(x => x.Name.Contains(dto.Name.Trim()));
            return await query.ToListAsync();
        }
        #endregion

        #region 供应商联系人

        /// <summary>
        /// 添加联系人
        /// </summary>
        public async Task<Guid?> AddSupplierContactAsync(AddSupplierContactDto dto)
        {
            if (dto.SupplierId.IsEmpty())
                throw new Warning("供应商Id不能为空");
            if (dto.Name.IsEmpty())
                throw new Warning("供应商联系人名不能为空");
            // At least one of the four contact channels must be non-empty. Contact names only need
            // to be unique within the same supplier.
            if (dto.Telephone.IsEmpty() && dto.Email.IsEmpty() && dto.WeChat.IsEmpty() && dto.QQ.IsEmpty())
                throw new Warning("请填写一种联系方式");
            var supplierContact = await DbContext.Query<SupplierContact>().FirstOrDefaultAsync(x => x.SupplierId == dto.SupplierId.Value && x.Name == dto.Name.Trim());
            if (supplierContact != null)
                throw new Warning("供应商联系人名字已存在,请调整后添加");
            SupplierContact supplier_Contact = new SupplierContact()
            {
                Id = Guid.NewGuid(),
                SupplierId = dto.SupplierId.Value,
                Name = dto.Name.Trim(),
                Telephone = dto.Telephone,
                Email = dto.Email,
                WeChat = dto.WeChat,
                QQ = dto.QQ,
                Position = dto.Position,
                Address = dto.Address,
                State = dto.State ?? (int)SupplierStateEnum.正常,
                CreatorId = _CurrentUser.UserID,
                CreatorName = _CurrentUser.NickName,
            };
            await DbContext.InsertAsync(supplier_Contact);
            return supplier_Contact.Id;
        }

        /// <summary>
        /// 修改
        /// </summary>
        public async Task<string> UpdateSupplierContactAsync(UpdateSupplierContactDto dto)
        {
            if (dto.Id.IsEmpty())
                throw new Warning("供应商联系人Id不能为空");
            // The null-coalescing throw turns a missing row into a Warning in one step. Later
            // fields follow the same rule as UpdateSupplierAsync, where empty inputs keep the
            // stored value.
            var contact = await DbContext.Query<SupplierContact>().Where(x => x.Id == dto.Id).FirstOrDefaultAsync() ?? throw new Warning("供应商联系人不存在");
            if (!dto.Name.IsEmpty())
                contact.Name = dto.Name.Trim();
            if (!dto.Address.IsEmpty())
                contact.Address = dto.Address;
            if (dto.State != null)
                contact.State = dto.State.Value;
            if (!dto.Email.IsEmpty())
                contact.Email = dto.Email.Trim();
            if (!dto.Telephone.IsEmpty())
                contact.Telephone = dto.Telephone.Trim();
            if (!dto.WeChat.IsEmpty())
                contact.WeChat = dto.WeChat.Trim();
            if (!dto.QQ.IsEmpty())
                contact.QQ = dto.QQ.Trim();
            if (!dto.Position.IsEmpty())
                contact.Position = dto.Position.Trim();
            contact.UpdateTime = DateTime.Now;
            await DbContext.UpdateAsync(contact);

            return "保存成功";
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="supplierContactId"></param>
        public async Task<string> DelSupplierContactAsync(Guid? supplierContactId)
        {
            if (supplierContactId.IsEmpty())
                throw new Warning("联系人Id不能为空");
            // Soft delete by State, mirroring DelSupplierAsync but using the contact state enum.
            await DbContext.UpdateAsync<SupplierContact>(x => x.Id == supplierContactId, x => new SupplierContact { State = (int)SupplierContactStateEnum.已删除 });
            return "删除成功";
        }

        /// <summary>
        /// 获取单个供应商的联系人(状态正常的)
        /// </summary>
        /// <param name="supplierId"></param>
        public async Task<List<SupplierContact>> GetSupplierContactsAsync(Guid? supplierId)
        {
            if (supplierId.IsEmpty())
                throw new Warning("供应商Id不能为空");
            // Unlike GetSupplierByIdAsync, this excludes contacts in the 已删除 state.
            return await DbContext.Query<SupplierContact>().Where(x => x.SupplierId == supplierId && x.State != (int)SupplierContactStateEnum.已删除).ToListAsync();
        }
        #endregion
    }
}
