global using System.ComponentModel.DataAnnotations;
global using Melteria.Masterdata.BaseDto;
global using Melteria.Masterdata.PagedResultToSelectTwo;
global using Volo.Abp.Application.Dtos;
global using Volo.Abp.Content;
global using Volo.Abp;
