/*
 * Serves modality master data, including questioner links, over HTTP by forwarding every action to
 * the injected IModalityAppService and returning its task unchanged. Standard reads and writes
 * return ResultDto wrappers, while export yields a stream and the questioner actions return a bare
 * bool or Guid list. Since the controller implements the same interface it wraps, interface
 * changes must be mirrored here.
 */
using Melteria.Masterdata.BaseDto;
using Melteria.Masterdata.Modality;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Content;


using Asp.Versioning;

namespace Melteria.Masterdata
{
    /// <summary>
    /// All routes sit under api/Masterdata/Modality and need an authenticated caller, and the named
    /// Modality policies add a permission check per action.
    /// </summary>
    [Area("masterdata")]
    [RemoteService(Name = "Masterdata")]
    [Route("api/Masterdata/Modality")]
    [ApiVersion("1.0")]
    [Authorize]
    public class ModalityController : MasterdataController, IModalityAppService
    {
        private readonly IModalityAppService _modalityAppService;
        public ModalityController(IModalityAppService modalityAppService)
        {
            _modalityAppService = modalityAppService;
        }

        [HttpGet]
        [Route("{id:Guid}")]
        [Authorize("Masterdata.Modality")]
        public Task<ResultDto<ModalityDto>> GetAsync(Guid id)
        {
            return _modalityAppService.GetAsync(id);
        }

        [HttpGet]
        [Route("GetList")]
        [Authorize("Masterdata.Modality")]
        public Task<ResultDto<PagedResultDto<ModalityDto>>> GetListAsync(ModalityGetListDto input)
        {
            return _modalityAppService.GetListAsync(input);
        }

        [HttpGet]
        [Route("GetModalitiesSelectTwoList")]
        [Authorize("Masterdata.Modality")]
        public Task<ResultDto<List<PagedResultToSelectTwo.SelectTwoDto<Guid>>>> GetModalitiesSelectTwoListAsync()
        {
            return _modalityAppService.GetModalitiesSelectTwoListAsync();
        }

        [HttpPost]
        [Authorize("Masterdata.Modality.Create")]
        public Task<ResultDto<ModalityDto>> CreateAsync(CreateUpdateModalityDto input)
        {
            return _modalityAppService.CreateAsync(input);
        }
        [HttpPut]
        [Route("{id:Guid}")]
        [Authorize("Masterdata.Modality.Update")]
        public Task<ResultDto<ModalityDto>> UpdateAsync(Guid id, CreateUpdateModalityDto input)
        {
            return _modalityAppService.UpdateAsync(id, input);
        }

        /// <summary>
        /// Delete and RemoveQuestionerModality both demand the Masterdata.Modality.Delete policy,
        /// so a role able to delete modalities can also call the other action.
        /// </summary>
        [HttpDelete]
        [Route("{id:Guid}")]
        [Authorize("Masterdata.Modality.Delete")]
        public Task<ResultDto> DeleteAsync(Guid id)
        {
            return _modalityAppService.DeleteAsync(id);
        }

        [HttpGet]
        [Route("Export")]
        [Authorize("Masterdata.Modality")]
        public Task<IRemoteStreamContent> ExportAsync(ModalityGetListDto input)
        {
            return _modalityAppService.ExportAsync(input);
        }
        /// <summary>
        /// No route template captures the ids, so the list is bound from the request rather than
        /// from the path.
        /// </summary>
        [HttpGet]
        [Route("GetListByModalityGroup")]
        [Authorize("Masterdata.Modality")]
        public Task<ResultDto<List<ModalityDto>>> GetListByModalityGroupAsync(List<Guid> modalityGroupIds)
        {
            return _modalityAppService.GetListByModalityGroupAsync(modalityGroupIds);
        }

        /// <summary>
        /// The id has no route placeholder here, so it arrives as a query value, as in PUT
        /// api/Masterdata/Modality/RemoveQuestionerModality?id={guid}.
        /// </summary>
        [HttpPut]
        [Route("RemoveQuestionerModality")]
        [Authorize("Masterdata.Modality.Delete")]
        public Task<bool> RemoveQuestionerModalityAsync(Guid id)
        {
            return _modalityAppService.RemoveQuestionerModalityAsync(id);
        }

        /// <summary>
        /// Takes a list of modality ids and returns the Guid list the service yields for them, with
        /// no ResultDto wrapper.
        /// </summary>
        [HttpGet]
        [Route("GetQuestionerModalityFileId")]
        [Authorize("Masterdata.Modality")]
        public Task<List<Guid>> GetQuestionerModalityFileIdAsync(List<Guid> ModalityIds)
        {
            return _modalityAppService.GetQuestionerModalityFileIdAsync(ModalityIds);
        }
    }
}
