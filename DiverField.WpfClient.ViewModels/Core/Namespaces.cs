// Namespaces that DataGraphViewModel imports without using a type of them.
namespace DiverField.Common.Events.DataGraphEvents { }
namespace DiverField.Common.Events.FlashEvents { }
namespace DiverField.Common.Events.ShellEvents { }
namespace DiverField.Common.Events.TabItemEvents { }
namespace DiverField.Common.Events.ToolTipEvents { }
namespace DiverField.Common.Events.TopMessageEvents { }
namespace DiverField.Common.Events.WindowsEvents { }
namespace DiverField.Core.Contracts.Services { }
namespace DiverField.Core.Enums { }
