/*
 * Provides create, read, update and delete for ad slots (Advert) and the media images tied to them
 * (AdvertMap). Both save methods first write the ad row. They then reconcile its image list with
 * the stored rows: new images are inserted, matching ones are updated, and stored ones left out of
 * the input are deleted. Each ad code must be unique across slots. The display read picks enabled
 * images in the current _Language and falls back to English. Errors are thrown as Warning, except
 * in AddAdvertMap, which logs them and returns a message.
 */
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.Util;
using TALVARIO.DB;
using TALVARIO.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    public class AdvertService : AppServiceBase<Advert>
    {
        /// <summary>
        /// Each non-empty filter narrows the query with AND: name and code match as substrings,
        /// while the type must match exactly. Rows come back newest CreateTime first, one page as
        /// set by query, copied into a PageResult.
        /// </summary>
        public PageResult<Advert> GetList(AdvertQuery query)
        {
            var advertQuery = DbContext.Query<Advert>();
            if (!string.IsNullOrEmpty(query.AdvertName))
            {
                advertQuery = advertQuery.Where(a => a.AdvertName.Contains(query.AdvertName));
            }
            if (!string.IsNullOrEmpty(query.AdvertCode))
            {
                advertQuery = advertQuery.Where(a => a.AdvertCode.Contains(query.AdvertCode));
            }
            if (!string.IsNullOrEmpty(query.AdvertType))
            {
                advertQuery = advertQuery.Where(a => a.AdvertType == query.AdvertType);
            }
            advertQuery = advertQuery.OrderByDesc(a => a.CreateTime);
            var advertList = advertQuery.ToPageList(query);
            var result = new PageResult<Advert>();
            advertList.MapTo(result);
            return result;
        }

        /// <summary>
        /// 获取广告信息
        /// </summary>
        /// <param name="advertID"></param>
        /// <returns></returns>
        public AdvertEx GetAdvert(Guid? advertID)
        {
            // An id that ToGuid turns into Guid.Empty is rejected before any query runs.
            if (advertID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到记录ID");
            }
            var advert = DbContext.Query<Advert>().FirstOrDefault(p => p.AdvertID == advertID);
            if (advert == null)
            {
                throw new Warning("未查询到记录");
            }
            // The ad's fields are copied into the extended model, then every stored image of the
            // ad is attached, enabled or not, in no set order.
            var advertEx = new AdvertEx();
            advert.MapTo(advertEx);

            //获取媒体图
            var AdvertMaps = DbContext.Query<AdvertMap>().Where(a => a.AdvertID == advertID).ToList();
            advertEx.AdvertMaps = AdvertMaps;
            return advertEx;
        }

        /// <summary>
        /// 保存广告信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string SaveAdvert(AdvertEx model)
        {
            if (model == null)
            {
                throw new Warning("没有需要保存的对象");
            }

            // sQLAction records whether the ad row is inserted or updated; the image loop below
            // reuses the same variable for each image.
            Advert entity = null;
            SQLAction sQLAction = SQLAction.Insert;
            // A non-empty AdvertID means edit, and the row must already exist; otherwise a new row
            // gets an id and CreateTime before the model's fields are copied on top.
            if (model.AdvertID != null && model.AdvertID != Guid.Empty)
            {
                entity = DbContext.Query<Advert>().FirstOrDefault(p => p.AdvertID.Value == model.AdvertID);
                if (entity == null)
                {
                    throw new Warning("未查询到当前记录");
                }
                sQLAction = SQLAction.Update;
            }
            else
            {
                entity = new Advert();
                entity.AdvertID = Guid.NewGuid();
                entity.CreateTime = DateTime.Now;
            }

            model.CopyObjToObj(entity);//具体属性复制到数据表实体

            // On insert any row with the same code blocks the save; on update the edited row is
            // excluded, so keeping its own code passes.
            if (sQLAction == SQLAction.Insert)
            {
                if (DbContext.Query<Advert>().Where(a => a.AdvertCode == entity.AdvertCode).Count() > 0)
                {
                    throw new Warning("广告位编码重复！");
                }
            }
            else
            {
                if (DbContext.Query<Advert>().Where(a => a.AdvertCode == entity.AdvertCode && a.AdvertID != entity.AdvertID).Count() > 0)
                {
                    throw new Warning("广告位编码重复！");
                }
            }
            if (sQLAction == SQLAction.Insert)
            {
                // A new key is drawn again right before insert; the code check above does not read
                // it, so this value is the one the images below are linked to.
                entity.AdvertID = Guid.NewGuid();
                DbContext.Insert(entity);
            }
            else
            {
                DbContext.Update(entity);
            }
            //处理媒体图
            var oldMaps = DbContext.Query<AdvertMap>().Where(a => a.AdvertID == entity.AdvertID).ToList();
            // A null list is treated as empty, so saving with no images deletes every stored image
            // of the ad in the loop further down.
            var newMaps = model.AdvertMaps;
            if (newMaps == null)
            {
                newMaps = new List<AdvertMap>();
            }
            if (newMaps != null && newMaps.Any())
            {
                newMaps.ForEach(a =>
                {
                    // Items without a PicUrl are skipped here, yet they still count in the
                    // deletion check below, which matches on MapID only, so an existing image sent
                    // with an empty PicUrl is kept unchanged.
                    if (string.IsNullOrEmpty(a.PicUrl))
                    {
                        return;
                    }
                    AdvertMap map = new AdvertMap();
                    sQLAction = SQLAction.Insert;
                    // An empty MapID means a new image: it gets a fresh id and is tied to this ad.
                    // Otherwise the stored row with that id is taken from oldMaps and tracked so
                    // the copied values are written by Update.
                    if (a.MapID.ToGuid() == Guid.Empty)
                    {
                        a.MapID = Guid.NewGuid();
                        a.AdvertID = entity.AdvertID;
                    }
                    else
                    {
                        sQLAction = SQLAction.Update;
                        map = oldMaps.FirstOrDefault(m => m.MapID == a.MapID);
                        if (map != null)
                            DbContext.TrackEntity(map);//数据库中有记录，依据进行更新
                    }
                    // The input item is copied onto map, which is a blank object for new images
                    // and the tracked row for existing ones, and the returned instance is written.
                    map = a.MapTo(map);
                    if (sQLAction == SQLAction.Insert)
                    {
                        DbContext.Insert(map);
                    }
                    else
                    {
                        DbContext.Update(map);
                    }
                });
            }
            //将输入数据列表与广告数据库中的列表进行对比，不同的则进行删除处理
            if (oldMaps != null && oldMaps.Any())
            {
                //输入列表不存在，则将广告数据库中记录删除
                oldMaps.ForEach(a =>
                {
                    // New items received their MapID above and so match nothing stored; only
                    // stored rows whose id is absent from the input are deleted. Example: stored A
                    // and B with input A plus one new item deletes B.
                    if (newMaps.FirstOrDefault(m => m.MapID == a.MapID) == null)
                    {
                        DbContext.Delete<AdvertMap>(m => m.MapID == a.MapID);
                    }
                });
            }
            return "保存成功";
        }

        /// <summary>
        /// 保存广告信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string SaveAdvertV2(AdvertEx model)
        {
            if (model == null)
            {
                throw new Warning("没有需要保存的对象");
            }

            // A fresh entity is built from the listed fields only, and on edit this object, not
            // the loaded row, is passed to Update, so fields outside this list are never taken
            // from the stored row.
            var entity = new Advert
            {
                AdvertName = model.AdvertName,
                AdvertCode = model.AdvertCode,
                SerialNo = model.SerialNo,
                AdvertType = model.AdvertType,
                Desc = model.Desc,
                Width = model.Width,
                Height = model.Height,
                IsEnabled = model.IsEnabled
            };

            if (model.AdvertID != null && model.AdvertID != Guid.Empty)
            {
                // On edit AdvertCode must stay unique among the other slots, as in the insert branch.
                var advert = DbContext.Query<Advert>().FirstOrDefault(p => p.AdvertID.Value == model.AdvertID) ?? throw new Warning("未查询到当前记录");
                if (DbContext.Query<Advert>().FirstOrDefault(a => a.AdvertCode == model.AdvertCode && a.AdvertID != advert.AdvertID) != null)
                {
                    throw new Warning("广告位编码重复！");
                }
                entity.AdvertID = advert.AdvertID;
                DbContext.Update(entity);
            }
            else
            {
                // On insert any existing row with the same code blocks the save.
                if (DbContext.Query<Advert>().FirstOrDefault(a => a.AdvertCode == model.AdvertCode) != null)
                {
                    throw new Warning("广告位编码重复！");
                }
                entity.AdvertID = Guid.NewGuid();
                DbContext.Insert(entity);

            }
            // Images are touched only when the list has items; a null or empty list leaves every
            // stored image in place, unlike SaveAdvert.
            if (model.AdvertMaps != null && model.AdvertMaps.Count > 0)
            {
                List<Guid> ids = new List<Guid>();
                // Items with a null or empty MapID are inserted with a new id tied to this ad; ids
                // collects every image id the input keeps.
                var ames = model.AdvertMaps.Where(x => x.MapID == null || x.MapID == Guid.Empty).ToList();
                ames.ForEach(x =>
                {
                    var _m = x;
                    _m.MapID = Guid.NewGuid();//id赋值，给编辑使用
                    _m.AdvertID = entity.AdvertID;
                    DbContext.Insert(_m);
                    ids.Add(_m.MapID.Value);
                });
                // The remaining items are updated only when a stored image of this ad has the same
                // MapID; any others are ignored and add nothing to ids.
                var exes = model.AdvertMaps.Except(ames).ToList();
                var maps = DbContext.Query<AdvertMap>().Where(a => a.AdvertID == entity.AdvertID).ToList();
                exes.ForEach(x =>
                {
                    var dbm = maps.FirstOrDefault(o => o.MapID == x.MapID);
                    if (dbm != null)
                    {
                        var m = x;
                        DbContext.Update(m);
                        ids.Add(m.MapID.Value);
                    }
                });
                // Stored images whose id is in neither group are deleted. Example: stored A, B and
                // C with input A plus one new item deletes B and C.
                var needDel = maps.Where(x => !ids.Contains(x.MapID.Value)).ToList();
                needDel.ForEach(x =>
                {
                    var dbm = maps.FirstOrDefault(o => o.MapID == x.MapID);
                    if (dbm != null)
                    {
                        var m = x;
                        DbContext.Delete(m);
                    }
                });
            }
            return "保存成功";
        }

        /// <summary>
        /// 删除广告信息
        /// </summary>
        /// <param name="advertID"></param>
        /// <returns></returns>
        public string DeleteAdvert(Guid? advertID)
        {
            // No existence check is made first; the ad row and then all of its images are deleted
            // by AdvertID.
            if (advertID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            //根据广告编号删除广告数据
            DbContext.Delete<Advert>(a => a.AdvertID == advertID);
            //根据广告编号匹配的媒体图数据
            DbContext.Delete<AdvertMap>(a => a.AdvertID == advertID);
            return "删除成功";
        }


        /// <summary>
        /// 添加广告
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task<string> AddAdvertMap(Valrelio.Entity.Dtos.InputDtos.AddAdvertMapViewModel viewModel)
        {
            // Errors are caught and logged, and a failure message is returned instead of a
            // Warning, so callers see a failure only in the returned text.
            try
            {
                var model = viewModel.MapTo<AdvertMap>();
                // A new MapID is assigned on every call; AdvertID and the other fields come from
                // the view model mapping.
                model.MapID = Guid.NewGuid();
                //保存到数据库
                await DbContext.InsertAsync(model);
                return "保存成功";
            }
            catch (Exception ex)
            {
                ExLogger.Log("添加新的广告失败", ex);
                return "保存失败";
            }
        }


        /// <summary>
        /// 通根据广告位编号获取广告元素
        /// </summary>
        /// <param name="advertCode"></param>
        /// <returns></returns>
        public AdvertEx GetAdvertEx(string advertCode)
        {
            // When no ad has this code, the returned model carries only the code, with HasMap left
            // at its default.
            AdvertEx model = new AdvertEx();
            model.AdvertCode = advertCode;

            var advert = DbContext.Query<Advert>().FirstOrDefault(m => m.AdvertCode == advertCode);
            if (advert == null)
            {
                return model;
            }
            advert.MapTo(model);
            // Only enabled images in the current _Language are read; if there are none, enabled
            // English images are used instead.
            var list = DbContext.Query<AdvertMap>().Where(a => a.AdvertID == advert.AdvertID && a.IsEnabled == true && a.Language == _Language).ToList();
            //判断当前用户语言下是否存在广告，如果不存在，则调用默认英文广告信息
            if (list.IsListEmpty())
            {
                list = DbContext.Query<AdvertMap>().Where(a => a.AdvertID == advert.AdvertID && a.IsEnabled == true && a.Language == Language.English.ToString()).ToList();
            }

            if (list.IsListEmpty())
            {
                return model;
            }
            // HasMap is set only when images were found, and they are returned in ascending
            // SerialNo order.
            model.AdvertMaps = list.OrderBy(a => a.SerialNo).ToList();
            model.HasMap = true;
            return model;
        }
    }
}
