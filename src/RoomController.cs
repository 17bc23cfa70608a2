/*
 * Serves room master data over HTTP under api/Masterdata/Room, covering create, update, delete,
 * paged listing, export, dropdown lookups and branch-scoped queries. Each action forwards its
 * arguments to the injected IRoomAppService and returns that service's task directly, so results
 * and errors come from the service. Reads need the Masterdata.Room permission and writes need the
 * matching Create, Update or Delete permission. One lookup is open to any authenticated caller.
 */
using Melteria.Masterdata.Room;
using Asp.Versioning;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;
using Melteria.Masterdata.PagedResultToSelectTwo;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Melteria.Masterdata
{
    [Authorize]
    [Area("masterdata")]
    [RemoteService(Name = "Masterdata")]
    [Route("api/Masterdata/Room")]

    [ApiVersion("1.0")]
    public class RoomController : MasterdataController, IRoomAppService
    {
        /// <summary>
        /// Set once in the constructor and used by every action. The controller satisfies
        /// IRoomAppService only by delegating to this instance.
        /// </summary>
        private readonly IRoomAppService _roomAppService;

        public RoomController(IRoomAppService roomAppService)
        {
            _roomAppService = roomAppService;
        }

        [Authorize("Masterdata.Room.Update")]
        [HttpPut("{id:Guid}")]
        public Task<ResultDto<RoomDto>> UpdateAsync(Guid id, CreateUpdateRoomDto input)
        {
            return _roomAppService.UpdateAsync(id, input);
        }

        [Authorize("Masterdata.Room.Delete")]
        [HttpDelete("{id:Guid}")]
        public Task<ResultDto> DeleteAsync(Guid id)
        {
            return _roomAppService.DeleteAsync(id);
        }


        [Authorize("Masterdata.Room")]
        [HttpGet("{id:Guid}")]
        public Task<ResultDto<RoomDto>> GetAsync(Guid id)
        {
            return _roomAppService.GetAsync(id);
        }

        [Authorize("Masterdata.Room")]
        [HttpGet("GetList")]
        public Task<ResultDto<PagedResultDto<RoomDto>>> GetListAsync(RoomGetListDto input)
        {
            return _roomAppService.GetListAsync(input);
        }

        [Authorize("Masterdata.Room")]
        [HttpGet("GetRoomsSelectTwoList")]
        public Task<ResultDto<List<SelectTwoDto<Guid>>>> GetRoomsSelectTwoListAsync()
        {
            return _roomAppService.GetRoomsSelectTwoListAsync();
        }

        /// <summary>
        /// Only the class-level authentication applies here. A caller without the Masterdata.Room
        /// permission can still fetch the rooms-with-branch list.
        /// </summary>
        [Authorize]
        [HttpGet("GetRoomsSelectTwoListWithBranchId")]
        public Task<ResultDto<List<RoomWithBranchDto>>> GetRoomsSelectTwoListWithBranchIdAsync()
        {
            return _roomAppService.GetRoomsSelectTwoListWithBranchIdAsync();
        }

        [Authorize("Masterdata.Room.Create")]
        [HttpPost]
        public Task<ResultDto<RoomDto>> CreateAsync(CreateUpdateRoomDto input)
        {
            return _roomAppService.CreateAsync(input);
        }

        /// <summary>
        /// Takes the same filter DTO as GetList but returns IRemoteStreamContent, so the response
        /// is a stream rather than a ResultDto.
        /// </summary>
        [Authorize("Masterdata.Room")]
        [HttpGet("Export")]
        public Task<IRemoteStreamContent> ExportAsync(RoomGetListDto input)
        {
            return _roomAppService.ExportAsync(input);
        }

        [Authorize("Masterdata.Room")]
        [HttpGet("GetBranchesRooms")]
        public Task<ResultDto<List<RoomDto>>> GetBranchesRoomsAsync(List<Guid> branchIds)
        {
            return _roomAppService.GetBranchesRoomsAsync(branchIds);
        }

        [Authorize("Masterdata.Room")]
        [HttpGet("GetByIds")]
        public Task<ResultDto<List<RoomDto>>> GetByIdsAsync(List<Guid> ids)
        {
            return _roomAppService.GetByIdsAsync(ids);
        }

        /// <summary>
        /// This is the only POST among the read actions. It takes a map from branch id to a list of
        /// room ids plus a service date, and yields a single bool wrapped in a ResultDto.
        /// </summary>
        [Authorize("Masterdata.Room")]
        [HttpPost("HasAnyOpenRoomsInBranches")]
        public Task<ResultDto<bool>> HasAnyOpenRoomsInBranchesAsync(Dictionary<Guid, List<Guid>> branchRooms, DateTime serviceDate)
        {
            return _roomAppService.HasAnyOpenRoomsInBranchesAsync(branchRooms, serviceDate);
        }
    }
}
