namespace Accord.Imaging { class _P { } }
namespace Accord.Video.VFW { class _P { } }
namespace Accord.Video.FFMPEG { class _P { } }
namespace Accord.IO { class _P { } }
namespace Kaliko.ImageLibrary.Filters { class _P { } }
